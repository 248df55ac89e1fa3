/*
 * Shows a marker where the next planet will appear, with a countdown text, and switches to a
 * centred end-of-level message once all planets are dispensed. updatePosition picks one of four
 * quadrant line and text pairs from the signs of x and y, moves the marker there, grows the circle
 * and fades in through iTween. updateText rewrites the active text and plays a tick, and hide
 * shrinks and fades the marker out. A call made before Start only stores its arguments, and Start
 * replays them.
 */
using UnityEngine;

public class NextPlanetIndicator : MonoBehaviour {

    private GameObject endGame;
    private GameObject circle;
    private GameObject q1;
    private GameObject q2;
    private GameObject q3;
    private GameObject q4;
    private GameObject line;

    private GameObject q1txt;
    private GameObject q2txt;
    private GameObject q3txt;
    private GameObject q4txt;
    private GameObject txt;
    private float x;
    private float y;
    private double radius;
    private bool allPlanetsDispensed;

    /// <summary>
    /// The last whole-second value shown, so a tick plays only when that value changes.
    /// </summary>
    private int lastTimeInt;

    void Start() {
        this.endGame = this.transform.Find("_endgame").gameObject;
        this.circle = this.transform.Find("circle").gameObject;
        this.q1 = this.transform.Find("q1").gameObject;
        this.q2 = this.transform.Find("q2").gameObject;
        this.q3 = this.transform.Find("q3").gameObject;
        this.q4 = this.transform.Find("q4").gameObject;

        this.q1txt = q1.transform.Find("q1txt").gameObject;
        this.q2txt = q2.transform.Find("q2txt").gameObject;
        this.q3txt = q3.transform.Find("q3txt").gameObject;
        this.q4txt = q4.transform.Find("q4txt").gameObject;
        updatePosition(x, y, radius, allPlanetsDispensed);
    }

    /// <summary>
    /// Activates only objects[index], deactivates the rest and returns the active one; index -1
    /// hides all and returns null.
    /// </summary>
    GameObject showIndex(int index, params GameObject[] objects) {
        GameObject result = null;
        for (int i = 0; i < objects.Length; i++) {
            if (i == index) {
                result = objects[i];
            }
            objects[i].SetActive(i == index);
        }
        return result;
    }

    public void updatePosition(float x, float y, double radius, bool allPlanetsDispensed) {

        // q1 is null until Start has run, so the arguments are kept for Start to replay.
        if (q1 == null) {
            this.x = x;
            this.y = y;
            this.radius = radius;
            this.allPlanetsDispensed = allPlanetsDispensed;
            return;
        }

        bool left = x < 0;
        bool up = y > 0;

        if (allPlanetsDispensed) {
            line = showIndex(-1, q1, q2, q3, q4);
            txt = showIndex(-1, q1txt, q2txt, q3txt, q4txt);

            if (circle != null) {
                circle.SetActive(false);
            }
            endGame.SetActive(true);
            // The end-game object becomes the text target, so updateText and the fades act on it.
            txt = endGame;
        } else {
            endGame.SetActive(false);
            // Up-left maps to 1 (q2), up-right to 2 (q3), down-left to 0 (q1) and down-right to 3
            // (q4). Example: x = -30, y = 40 selects q2. x = 0 counts as right and y = 0 counts as
            // down.
            int index = up ? (left ? 1 : 2) : (left ? 0 : 3);
            line = showIndex(index, q1, q2, q3, q4);
            txt = showIndex(index, q1txt, q2txt, q3txt, q4txt);
        }

        if (!allPlanetsDispensed) {
            transform.localPosition = new Vector3(x, y, -11);

            // The circle collapses to zero and is then tweened to radius/20 with overshoot easing;
            // radius 60 gives scale 3.
            circle.transform.localScale = Vector2.zero;

        } else {
            // End state: placed at half the pixel height minus 60 on y and z = -20, in front of
            // the play area.
            transform.localPosition = new Vector3(0, Camera.main.pixelHeight / 2 - 60, -20);
        }

        float scale = (float)(radius / 20.0);
        if (!allPlanetsDispensed) {
            iTween.ScaleTo(circle, iTween.Hash("scale", new Vector3(scale, scale, 1), "time", 0.3f, "easetype", "easeOutBack"));
        }

        // Fades from alpha 0 to 1 over 0.6 s; iTween calls updateAlpha on this object by name at
        // each step.
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 0.6f, "easetype", "easeInOutExpo", "OnUpdate", "updateAlpha"));
    }

    /// <summary>
    /// Colours whichever text and line are currently selected; in the end state line is null, so
    /// only the text fades.
    /// </summary>
    void updateAlpha(Color color) {
        if (txt != null) {
            tk2dTextMesh txMesh = txt.GetComponent<tk2dTextMesh>();

            txMesh.color = color;
            txMesh.Commit();
        }

        if (line != null) {
            tk2dSprite tk_line = line.GetComponent<tk2dSprite>();
            tk_line.color = color;
        }
    }

    /// <summary>
    /// With a circle, it shrinks the circle and fades the text and line. Without one but with text,
    /// it shrinks the whole object instead.
    /// </summary>
    public void hide() {
        Debug.Log("Hiding!!");
        if (circle != null) {
            iTween.ScaleTo(circle, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easetype", "easeOutBack"));
            iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 1), "to", new Color(1, 1, 1, 0), "time", 0.6f, "easetype", "easeInOutExpo", "OnUpdate", "updateAlpha"));

        } else if (txt != null) {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easetype", "easeOutBack"));
            iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 1), "to", new Color(1, 1, 1, 0), "time", 0.6f, "easetype", "easeInOutExpo", "OnUpdate", "updateAlpha"));

        }
    }

    public void updateText(float timeToNext, bool allPlanetsDispensed) {

        if (txt == null) {
            return;
        }
        // Rounds up, so 2.3 shows 3. A tick plays when the shown value changes to 1, 2 or 3; 4 and
        // above, and 0, stay silent.
        int timeInt = (int)Mathf.Ceil(timeToNext);
        if (timeInt != lastTimeInt && timeInt < 4 && timeInt != 0) {
            SoundPlayer.play(SoundPlayer.TIME_TICK);
        }
        lastTimeInt = timeInt;

        // The flag here only chooses the wording; the target object was fixed by the last
        // updatePosition.
        string text = (!allPlanetsDispensed ? "Next planet in " : "Level complete in ") + timeInt;

        tk2dTextMesh tm = txt.GetComponent<tk2dTextMesh>();
        tm.text = text;
        tm.Commit();
    }
}
