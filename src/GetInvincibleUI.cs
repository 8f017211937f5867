/*
 * Wires two buttons that both open the match panel; the accept button first plays a rewarded ad
 * through TJADHelp.ShowIncent, and only a successful answer makes the player invulnerable before
 * the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无敌: makes the player invincible for one race in return for a rewarded ad.
/// </summary>
public class GetInvincibleUI : MonoBehaviour
{
    public Button BtnAccept;
    public Button BtnSkip;

    void Start()
    {
        BtnAccept.onClick.AddListener(() =>
        {
            TJADHelp.ShowIncent(ok =>
            {
                // On a failed or refused ad nothing happens, so this panel stays open until the
                // player tries again or skips.
                if (ok)
                {
                    PlayerInput playerInput = GameManager.instance.MainPlayers.GetComponent<PlayerInput>();
                    playerInput.invulnerability = true;
                    playerInput.ShowProtectMaskGameObjct();
                    PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.MatchPanel);
                }
            });
        });
        BtnSkip.onClick.AddListener(() =>
        {
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.MatchPanel);
        });
    }
}
