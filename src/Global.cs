/*
 * Central tag, input-button and animator-parameter name strings, passed to Unity's tag, input and
 * animator calls by the other scripts so each spelling is written once.
 */
using UnityEngine;

public static class Global
{
    public static readonly string TAG_ACCESSABLE = "Accessable";
    public static readonly string TAG_INACCESSABLE = "Inaccessable";
    public static readonly string TAG_FASTTRAVEL = "FastTravel";
    public static readonly string TAG_PLAYER = "Player";
    public static readonly string INPUT_HORIZONTAL = "Horizontal";
    public static readonly string INPUT_JUMP = "Jump";
    public static readonly string INPUT_FIRE = "Fire1";
    public static readonly string ANIM_IS_DOING_ACTION = "isDoingAction";
}
