/*
 * Carries a prebuilt Level on a menu button for the click handler.
 */
using UnityEngine;

public class LevelHolder : MonoBehaviour {

    public Level level;

}
