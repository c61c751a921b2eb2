/*
 * Gives the social features a Twitter interface whose event handlers and setup, login and posting
 * methods all have empty bodies. TwitterIsLogedIn returns false every time, so callers always see
 * a logged-out state and no request is sent.
 */
using UnityEngine;
using Prime31;

namespace Prime31
{
	public class SocialManager : MonoBehaviour
	{
		bool isLoginRequestSent;
		bool isTwitterLogInRequestSent;
		bool isTweetPopUpShown;

		// Use this for initialization
		void Start () 
		{
		}
	

		// Update is called once per frame
		void Update () 
		{
		}
		

		void OnEnable()
		{
		}
		
		
		void OnDisable()
		{
		}
		
		#region Twitter Event Handlers
		
		void loginSucceeded( string username )
		{
		}
		
		
		void twitterInitializedEvent()
		{
		}
		
		
		void loginFailed( string error )
		{
		}
		
		
		void requestDidFailEvent( string error )
		{
		}
		
		
		void requestDidFinishEvent( object result )
		{
			
		}
		
		void tweetSheetCompletedEvent( bool didSucceed )
		{
		}
		#endregion
		public void TwitterInit() 
		{
		}
		
		public void TwitterLogin()
		{
		}

		public bool TwitterIsLogedIn()
		{
			return false;
		}
		
		public void TwitterPostStatus( string status )
		{
		}
	}
}
