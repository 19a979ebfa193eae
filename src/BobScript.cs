using UnityEngine;

/// <summary>
/// Mirrors the two toggles onto the hat and cap objects every frame.
/// </summary>
public class BobScript : MonoBehaviour
{
	public bool showHat; // show or hide hat
	public bool showCap; // show or hide cap
	public GameObject hatObject;  // hat game object
	public GameObject capObject;  // cap game object

	void Start()
	{

	}

	/// <summary>
	/// Both objects must be assigned or this throws each frame.
	/// </summary>
	void Update ()
	{
		//show or hide hat
		hatObject.SetActive (showHat);
		// show or hide cap
		capObject.SetActive (showCap);
		
	}
	

}
