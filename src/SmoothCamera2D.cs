using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{

	public Transform player;
	public Vector3 offset;



	// Update is called once per frame
	void Update()
	{
		// Follows the player on x and y. z comes only from offset, so the camera depth stays
		// fixed.
		transform.position = new Vector3(player.position.x + offset.x, player.position.y + offset.y, offset.z);
	}

}
