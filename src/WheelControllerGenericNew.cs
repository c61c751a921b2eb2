/*
 * Ends a level once and restores the player's vehicle after a revive. The three public
 * end-of-level methods share the static isLevelFinished flag, so only the first call schedules its
 * handler by name with Invoke after the given delay, and later calls are ignored until Start or
 * ReviveEffect clears the flag. Each handler hides the HUD, applies the vehicle's e-brake and
 * reports the outcome to GameManager. Completion also advances unlock progress and saves it.
 * Respawn moves the vehicle to the stored respawn pose and uses two coroutines to blink its
 * renderers and release the brake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class WheelControllerGenericNew : MonoBehaviour
{
    // Start is called before the first frame update
    public static bool isLevelFinished = false;
    void Start()
    {
        // The flag is static, so it keeps its value across instances; clearing it here lets a new
        // level end again.
        isLevelFinished = false;
    }

    public void levelOutofTime(float time)
    {
        if (!isLevelFinished)
        {
            isLevelFinished = true;
            // The string must match a method name in this class; Invoke calls it after time
            // seconds.
            Invoke("OutofTime", time);
        }
    }
    public void levelFailed(float time){
        if (!isLevelFinished)
        {
            isLevelFinished = true;
            Invoke("levelFail", time);
        }
    }
    public void levelCompleted(float time){
        if(!isLevelFinished){
            isLevelFinished = true;
            Invoke("levelComplete", time);
        }
        
    }

    void OutofTime(){
        SubMenusManager.Instance.DisableHud();
        removePhysics();
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELOUTOFTIME);
    }
    void levelFail(){
        SubMenusManager.Instance.DisableHud();
        removePhysics();
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);
    }
    void levelComplete(){
        SubMenusManager.Instance.DisableHud();
        removePhysics();
        // Progress only advances when the level just finished is the highest unlocked one in the
        // current episode, which is stored 1-based, hence the -1.
        if (UserPrefs.currentLevel == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1])
        {
            // For example, a count of 17 becomes 18, while a count of 18 takes the next branch
            // instead, and that branch runs only while currentEpisode is below 2.
            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] + 1 <= 18)
            {
                UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
            }
            else if (UserPrefs.currentEpisode < 2)
            {
                UserPrefs.currentEpisode++;
                // After the increment, currentEpisode-1 indexes the episode just entered.
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode-1] = true;
                UserPrefs.isNewEpisodeUnlocked = true;
                UserPrefs.unlockedEpisodeNumber = UserPrefs.currentEpisode+1;
            }
        }
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
        UserPrefs.Save();
    }
    public void removePhysics(){
        // addPhysics passes 0 to the same call to release the brake.
        GetComponent<VehicleParent>().SetEbrake(1);
    }
    public void addPhysics(){
        GetComponent<VehicleParent>().SetEbrake(0);
    }
    public void ReviveEffect(){
        // Clearing the flag lets the revived run end again through the three level methods.
        isLevelFinished = false;
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        SubMenusManager.Instance.EnableHud();
        Respawn();
    }
    public void Revive()
    {
        GetComponent<VehicleDamage>().spawner.RevivePlayer();

    }

    public void Respawn()
    {
        removePhysics();
        transform.position = UserPrefs.respawnPosition;
        transform.rotation = UserPrefs.respawnRotation;
        StartCoroutine(RespawnEffect());
        // Both coroutines call addPhysics, so the brake is released at 0.5 s while the blinking
        // keeps running until 1.0 s.
        StartCoroutine(AddPhysicsWithDelay());
    }

    IEnumerator AddPhysicsWithDelay()
    {
        yield return new WaitForSeconds(0.5f);
        addPhysics();
    }
    IEnumerator RespawnEffect()
    {
        EnableMeshRendererInChildren(false);
        yield return new WaitForSeconds(0.2f);
        EnableMeshRendererInChildren(true);
        yield return new WaitForSeconds(0.2f);
        EnableMeshRendererInChildren(false);
        yield return new WaitForSeconds(0.2f);
        EnableMeshRendererInChildren(true);
        yield return new WaitForSeconds(0.2f);
        EnableMeshRendererInChildren(false);
        yield return new WaitForSeconds(0.2f);
        EnableMeshRendererInChildren(true);
        addPhysics();
    }
    void EnableMeshRendererInChildren(bool enable)
    {
        // Get all child objects recursively
        foreach (MeshRenderer renderer in transform.GetComponentsInChildren<MeshRenderer>())
        {
            renderer.enabled = enable;
        }
        foreach (SkinnedMeshRenderer renderer in transform.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            renderer.enabled = enable;
        }
    }
}
