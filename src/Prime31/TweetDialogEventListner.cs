using UnityEngine;

namespace Prime31 {
	public class TweetDialogEventListner : MonoBehaviour {
		public UIInput tweetTxt;
		// Use this for initialization
		void Start () {
			tweetTxt.value=string.Format("Loving this #mobile #game from @brilaro {0} $renredor","http://app.example/truck");
		}

		// Update is called once per frame
		void Update () {

		}

		void loginFailed( string error ) {
			Debug.LogError( "Twitter login failed: " + error );
		}

		public void postTweet()
		{
			#if UNITY_IPHONE || UNITY_ANDROID
			Debug.Log("Post tweet msg : "+ tweetTxt.value);
			SocialManager facebookmanger= GameObject.FindGameObjectWithTag("SocialManager").GetComponent<SocialManager>();
			SubMenusManager.Instance.socialManager.TwitterPostStatus (tweetTxt.text);
			#endif
		}

		public void OnClickOK() {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			postTweet ();
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
		}

		public void OnClickClose() {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
		}
	}
}
