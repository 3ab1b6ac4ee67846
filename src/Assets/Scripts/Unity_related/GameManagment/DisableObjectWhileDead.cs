/*
 * Hides this GameObject when DeadHandler raises playerDied and shows it again on resetScene.
 */
using UnityEngine;

// disables object while player is dead
public class DisableObjectWhileDead : MonoBehaviour
{
    void Start()
    {
        // The handlers stay subscribed while the object is inactive, so resetScene can still
        // reactivate it.
        DeadHandler.playerDied += notActive;
        DeadHandler.resetScene += active;
    }

    private void OnDestroy()
    {
        DeadHandler.playerDied -= notActive;
        DeadHandler.resetScene -= active;
    }

    private void active()
    {
        gameObject.SetActive(true);
    }

    private void notActive()
    {
        gameObject.SetActive(false);
    }
}
