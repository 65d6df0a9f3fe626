/*
 * Fills the credits screen's title, headings and name blocks from the localized text table and
 * fixed strings, then keeps their beating-text animations looping. Start also stores the animation
 * component on the last block, and Update polls it every frame. Once that component reports a
 * passed cycle, every credits text that carries such an animation is reset so all of them restart
 * together with their launch delay. Each restart also bumps a capped loop counter and redraws the
 * order of the two names in the first names block from ScoreManager's switch result.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCreditsControl : MonoBehaviour {

    /// <summary>
    /// Number of animation loops restarted so far, kept from growing past 100.
    /// </summary>
    private int mNumberOfCycles;
    /// <summary>
    /// Animation on the last credits block, used as the loop clock; it stays null when that object
    /// or component is missing, and then Update never restarts anything.
    /// </summary>
    private AnimationBeatingTextVersion mLastAnimationBeatingTextVersion = null;

    // Use this for initialization
    void Start () {
        // Every lookup is by object name, and a missing object just leaves that block unset.
        GameObject gameObjectTextMenuCreditsTitle = GameObject.Find("TextMenuCreditsTitle");
        if (gameObjectTextMenuCreditsTitle != null) {
            gameObjectTextMenuCreditsTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_TITLE);
        }

        GameObject gameObjectTextMenuCreditsText0A = GameObject.Find("TextMenuCreditsContent0A");
        if (gameObjectTextMenuCreditsText0A != null) {
            gameObjectTextMenuCreditsText0A.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_MAIN);
        }
        GameObject gameObjectTextMenuCreditsText0B = GameObject.Find("TextMenuCreditsContent0B");
        if (gameObjectTextMenuCreditsText0B != null) {
            // The order of the two names depends on the boolean from LaunchSwitchAndGetResult, and
            // Update evaluates it again on each restart.
            gameObjectTextMenuCreditsText0B.GetComponent<Text>().text = Singleton<ScoreManager>.GetInstance().LaunchSwitchAndGetResult() ? "ALEX MORGAN\nSAM RIVERA" : "SAM RIVERA\nALEX MORGAN";
        }

        GameObject gameObjectTextMenuCreditsText1A = GameObject.Find("TextMenuCreditsContent1A");
        if (gameObjectTextMenuCreditsText1A != null) {
            gameObjectTextMenuCreditsText1A.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_SECONDARY);
        }
        GameObject gameObjectTextMenuCreditsText1B = GameObject.Find("TextMenuCreditsContent1B");
        if (gameObjectTextMenuCreditsText1B != null) {
            gameObjectTextMenuCreditsText1B.GetComponent<Text>().text = "PAT QUINN\nLEE HARPER\nJO BENNETT\nCHRIS DALE\nROBIN FORD";
        }

        GameObject gameObjectTextMenuCreditsText2A = GameObject.Find("TextMenuCreditsContent2A");
        if (gameObjectTextMenuCreditsText2A != null) {
            gameObjectTextMenuCreditsText2A.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_ADDITIONAL);
        }
        GameObject gameObjectTextMenuCreditsText2B = GameObject.Find("TextMenuCreditsContent2B");
        if (gameObjectTextMenuCreditsText2B != null) {
            gameObjectTextMenuCreditsText2B.GetComponent<Text>().text = "KIM WALSH\nDANA REID";
        }

        GameObject gameObjectTextMenuCreditsText3A = GameObject.Find("TextMenuCreditsContent3A");
        if (gameObjectTextMenuCreditsText3A != null) {
            gameObjectTextMenuCreditsText3A.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_MUSIC);
        }
        GameObject gameObjectTextMenuCreditsText3B = GameObject.Find("TextMenuCreditsContent3B");
        if (gameObjectTextMenuCreditsText3B != null) {
            // This block mixes fixed titles with the localized composed-by label and a fixed name.
            gameObjectTextMenuCreditsText3B.GetComponent<Text>().text = "\"MABELLE\"\n\"ELECTRIC SKY\"\n\n" + Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_CREDITS_THEMES_COMPOSED_BY) + "\nTERRY BLAKE";
            // Only this block's component is kept, because this block drives the restart timing in
            // Update.
            if (gameObjectTextMenuCreditsText3B.GetComponent<AnimationBeatingTextVersion>() != null) {
                mLastAnimationBeatingTextVersion = gameObjectTextMenuCreditsText3B.GetComponent<AnimationBeatingTextVersion>();
            }
        }

        GameObject gameObjectButtonMenuOptions = GameObject.Find("ButtonMenuOptions");
        if (gameObjectButtonMenuOptions != null) {
            gameObjectButtonMenuOptions.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
        }
    }

    /// <summary>
    /// Runs every frame, but the restart work happens only after the tracked animation reports at
    /// least one passed cycle.
    /// </summary>
    void Update () {
        // Launch switch is fired
        bool isLaunchTimeTheSame = (mLastAnimationBeatingTextVersion != null) && (mLastAnimationBeatingTextVersion.GetNumberOfCyclesPassed() > 0);
        // If the reset below did not bring the tracked count back to zero, this block would repeat
        // on every frame instead of once per loop.
        if (isLaunchTimeTheSame) {
            // Restart title animations
            if ((GameObject.Find("TextMenuCreditsContent0A") != null) && (GameObject.Find("TextMenuCreditsContent0A").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent0A").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent0B") != null) && (GameObject.Find("TextMenuCreditsContent0B").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent0B").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent1A") != null) && (GameObject.Find("TextMenuCreditsContent1A").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent1A").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent1B") != null) && (GameObject.Find("TextMenuCreditsContent1B").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent1B").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent2A") != null) && (GameObject.Find("TextMenuCreditsContent2A").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent2A").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent2B") != null) && (GameObject.Find("TextMenuCreditsContent2B").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent2B").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            if ((GameObject.Find("TextMenuCreditsContent3A") != null) && (GameObject.Find("TextMenuCreditsContent3A").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent3A").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }
            // 3B is the tracked block, so its reset is the one that clears the trigger for the
            // current loop.
            if ((GameObject.Find("TextMenuCreditsContent3B") != null) && (GameObject.Find("TextMenuCreditsContent3B").GetComponent<AnimationBeatingTextVersion>() != null)) {
                GameObject.Find("TextMenuCreditsContent3B").GetComponent<AnimationBeatingTextVersion>().ResetNumberOfCyclesPassedAndLaunchDelay();
            }

            // The counter saturates at 100; e.g. after the 150th restart it still reads 100.
            if (mNumberOfCycles < 100) { // Avoid the overflow to extreme levels
                mNumberOfCycles++;
            }
            // The name order is drawn again on every loop, so it can change from one loop to the
            // next.
            GameObject gameObjectTextMenuCreditsText0B = GameObject.Find("TextMenuCreditsContent0B");
            if (gameObjectTextMenuCreditsText0B != null) {
                gameObjectTextMenuCreditsText0B.GetComponent<Text>().text = Singleton<ScoreManager>.GetInstance().LaunchSwitchAndGetResult() ? "ALEX MORGAN\nSAM RIVERA" : "SAM RIVERA\nALEX MORGAN";
            }
        }
    }
}
