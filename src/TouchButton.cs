/*
 * PressDown and Release set a press flag, and each frame Update combines it with the previous
 * frame's flag to give None, PressedDown, Held or Released. InputManager reads the result from
 * CurrentState.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour
{
	bool pressedDown;
    bool pressedLastFrame;
    public InputManager.ButtonState CurrentState;
       
    void Start(){
        
    }

    void Update(){
        if(pressedDown)
        {
            if(pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Held;
            }
            else
            {
                CurrentState = InputManager.ButtonState.PressedDown;
            }
        }
        else
        {
            if(pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Released;
            }
            else
            {
                CurrentState = InputManager.ButtonState.None;
            }
        }
    }

    /// <summary>
    /// LateUpdate runs after the frame's Update calls, so Update compares the flag with its value
    /// at the end of the previous frame.
    /// </summary>
    private void LateUpdate()
    {
        pressedLastFrame = pressedDown;
    }

    public void PressDown()
    {
        pressedDown = true;
    }
    
    public void Release()
    {
        pressedDown = false;
    }
}
