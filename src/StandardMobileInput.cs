using UnityEngine;

public class StandardMobileInput : RaycastCharacterInput {

    public Joystick right;  // Right Analog -> Jump
	public Joystick left;	// Left Analog -> Move

	private int tapCount; // count taps
    // Update is called once per frame
	void Update()
	{
        jumpButtonDown = false; // pulse
        jumpButtonHeld = false;

        // A rise in the right stick's tap count gives a one-frame press. An unchanged count above
        // zero counts as held.
        if (tapCount == right.tapCount && tapCount > 0)  // assuming that tap count changes!
          	jumpButtonHeld = true;
		else if (right.tapCount > tapCount)
          	jumpButtonDown = true;  // pulse

		tapCount = right.tapCount;
		x = left.position.x;
		y = left.position.y;
	}	
}
