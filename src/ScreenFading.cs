/*
 * Covers the screen with the Image's texture tinted by mFadingColor and animates its alpha, while
 * the GUIRoot canvas and Object3D-tagged renderers get the opposite alpha, so they appear as the
 * overlay clears. RequestFade sets the start alpha and direction and locks the ButtonNormal-tagged
 * buttons. OnGUI then steps the alpha, and when it reaches 0 or 1 it stops and unlocks the
 * buttons. Start requests a fade-in, so a scene opens fully covered. After a fade-out the overlay
 * stays drawn at full alpha.
 */
using UnityEngine;
using UnityEngine.UI;             //used for Button Component

/* 
* ScreenFading class used for fading in/out the screen with a selectable Color as overlap on GUITexture
*/

public class ScreenFading : MonoBehaviour {

    //Color to overlap on GUITexture over the time of fading in/out
    public Color mFadingColor = Color.white;

    //Velocity of fading in/out: e.g.0.25->4, 0.5->2, 1->1, 2->0.5, 3->0.33, 4->0.25
    public float mFadingVelocityFactor = 1.0f;

    //variable to hold the current Alpha value for Fading Color used for OnGUI
    private float mCurrentAlphaValue = 1.0f;

    //variable used for fading the screen in/out
    public bool mIsUpdatePending = false;
    private bool mIsAlphaIncreasing = false;
    /// <summary>
    /// Set by a fade-in request so that the first OnGUI pass steps by zero and draws the starting
    /// full cover.
    /// </summary>
    private bool mIsFadeInFirstUpdatePending = false;


    void Start () {
        
        //if ARCADE_MODE_ENABLED == TRUE we need to hide cursor
        if (ConfigurationManager.IS_ARCADE_MODE_ENABLED && Cursor.visible == true) {
            Cursor.visible = false;
        }

        //First Time we should Request Fading set the GUIRoot to low alpha to keep the GUI hided,
        //we don't want to see the GUI prior fadding in the scene
        SetActiveGUIRoot(false);
        // The alpha is now 1, so the lines below give the canvas and 3D objects alpha 1 - 1 = 0
        // before the first frame is drawn.
        RequestFade(true);
        GameObject GUIRoot = GameObject.FindGameObjectWithTag("GUIRoot");
        if (GUIRoot != null) {
            GUIRoot.GetComponent<CanvasGroup>().alpha = (1.0f - mCurrentAlphaValue);
        }

        GameObject[] objects3D = GameObject.FindGameObjectsWithTag("Object3D");
        foreach (GameObject object3D in objects3D)
        {
            // Only materials with a _Color property are faded. Each tagged object must have a
            // Renderer, and reading Renderer.material gives the object its own material instance.
            if (object3D.GetComponent<Renderer>().material.HasProperty("_Color"))
            {
                Color newColor = object3D.GetComponent<Renderer>().material.color;
                newColor.a = (1.0f - mCurrentAlphaValue);
                object3D.GetComponent<Renderer>().material.color = newColor;
            }
        }

    }

    //OnGUI used for pixel-precise screen operation/update
    private void OnGUI() {
        // A full fade takes 1/mFadingVelocityFactor seconds of deltaTime: with factor 2 and
        // deltaTime 0.02, each frame moves the alpha 0.04. Unity can call OnGUI several times per
        // frame, so only the repaint call steps it.
        if (mIsUpdatePending) {

            // now fade in / out
            mCurrentAlphaValue += (mIsAlphaIncreasing ? 1.0f : -1.0f) * mFadingVelocityFactor * (mIsFadeInFirstUpdatePending || Event.current.type != EventType.Repaint ? 0.0f : Time.deltaTime);
            // Clamping lands exactly on 0 or 1, which the equality checks below rely on to end the
            // fade.
            mCurrentAlphaValue = Mathf.Clamp01(mCurrentAlphaValue);

            //get mainTexture from GameObject/Image
            Texture mFadingTexture = ((Image)GetComponent("Image")).mainTexture;
            //update Color
            GUI.color = new Color(mFadingColor.r, mFadingColor.g, mFadingColor.b, mCurrentAlphaValue);
            GUI.depth = -1000;
            //Draw FadingTexture with the Fading Color
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mFadingTexture);

            //set the GUI alpha
            GameObject GUIRoot = GameObject.FindGameObjectWithTag("GUIRoot");
            if (GUIRoot != null) {
                // The canvas alpha is the inverse of the overlay alpha: an overlay at 0.25 gives
                // the UI 0.75.
                GUIRoot.GetComponent<CanvasGroup>().alpha = (1.0f - mCurrentAlphaValue);
            }


            GameObject[] objects3D = GameObject.FindGameObjectsWithTag("Object3D");
            foreach (GameObject object3D in objects3D)
            {
                if (object3D.GetComponent<Renderer>().material.HasProperty("_Color"))
                {
                    Color newColor = object3D.GetComponent<Renderer>().material.color;
                    newColor.a = (1.0f - mCurrentAlphaValue);
                    object3D.GetComponent<Renderer>().material.color = newColor;
                }
            }

            if (mIsFadeInFirstUpdatePending) {
                SetActiveGUIRoot(true);

                mIsFadeInFirstUpdatePending = false;
            }

            // Reaching 1 while rising ends a fade-out, and reaching 0 while falling ends a
            // fade-in.
            if (mIsAlphaIncreasing && mCurrentAlphaValue == 1.0f) {
                mIsUpdatePending = false;
                mIsAlphaIncreasing = false;
            }
            else if (!mIsAlphaIncreasing && mCurrentAlphaValue == 0.0f) {
                mIsUpdatePending = false;
                mIsAlphaIncreasing = true;
            }

            if (mIsUpdatePending == false) {
                // enable the pointer to the GUI buttons
                LockUnlockInterface(false);
            }
        }

        // Once a fade-out has finished, the full overlay is still drawn on every call, so the
        // screen stays covered until RequestFade(true).
        if (mCurrentAlphaValue == 1.0f) {
            //get mainTexture from GameObject/Image
            Texture mFadingTexture = ((Image)GetComponent("Image")).mainTexture;
            //update Color
            GUI.color = new Color(mFadingColor.r, mFadingColor.g, mFadingColor.b, mCurrentAlphaValue);
            GUI.depth = -1000;
            //Draw FadingTexture with the Fading Color
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mFadingTexture);

        }
    }

    public bool IsFading() {
        return mIsUpdatePending;
    }

    public void SetActiveGUIRoot(bool isActive) {
    }

    /// <summary>
    /// Resets the alpha to the start value, so a request made during a running fade restarts from 0
    /// or 1 instead of continuing.
    /// </summary>
    public void RequestFade(bool isFadeIn) {
        mIsUpdatePending = true;
        mIsAlphaIncreasing = !isFadeIn;
        mCurrentAlphaValue = isFadeIn ? 1.0f : 0.0f;
        mIsFadeInFirstUpdatePending = isFadeIn;

        //lock the interface and block pointer
        LockUnlockInterface(true);
    }

    private void LockUnlockInterface(bool isLocked) {
        GameObject[] buttonNormals = GameObject.FindGameObjectsWithTag("ButtonNormal");
        foreach (GameObject buttonNormal in buttonNormals) {
            // Every tagged object must carry a Button.
            buttonNormal.GetComponent<Button>().interactable = !isLocked;
        }
    }
}
