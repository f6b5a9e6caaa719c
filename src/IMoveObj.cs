/*
 * Contract for objects moved by state, with default time 0.3 and height 10.
 */
using UnityEngine;

public interface IMoveObj
{
    void Move(int state, float time = 0.3f, float height = 10f);
}
