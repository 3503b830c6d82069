/*
 * Attaches one IdName category to a game object, chosen in the Inspector through the public _type
 * field.
 */
using UnityEngine;

public class setID : MonoBehaviour
{
    public enum IdName
    {
        GreenCup,
        RedCup,
        BlueCup,
        Ball,
        CheckWin,
        hvRed,
        Wood,
        ChongChong,
        BallCong,
        DuQuay,
        BallTru,
    }   
    public IdName _type;
}
