/*
 * Turns the left and right touch buttons, or the raw Horizontal axis, into a steering value that
 * eases toward -1, 0 or 1 at speedTimer per second instead of jumping.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public enum ButtonState{None,PressedDown,Released,Held}
	
	public TouchButton leftButton;
	public TouchButton rightButton;
	
	public Vector3 CurrentInput {get{return new Vector3(0, 0, HorizontalInput);}}

	public float touchTimer;
	public float speedTimer = 1;
	public float HorizontalInput {
		get { 
			float hi = 0;
			
			// Left wins when both sides are pressed; with neither pressed, hi stays 0 and the
			// value eases back to centre.
			if(leftButton.CurrentState == ButtonState.PressedDown || leftButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == -1)
			{
				hi = -1;
			}
			else if(rightButton.CurrentState == ButtonState.PressedDown || rightButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == 1)
			{
				hi = 1;	
			}
			// Each read advances touchTimer, and CurrentInput reads it too; at speedTimer 1, going
			// from 0 to full lock takes one second.
			touchTimer = Mathf.MoveTowards(touchTimer, hi, speedTimer * Time.deltaTime);
			return touchTimer;
	}
}
}
