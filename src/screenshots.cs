/*
 * Saves a screenshot each time space is pressed. Holding space prints a message every frame.
 */
using UnityEngine;

public class screenshots : MonoBehaviour {

    int counter;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey("space"))
        {
            print("space");
        }
        
        if (Input.GetKeyDown("space"))
        {
            print("aa");
            // The counter goes up before the capture, so the first file is screen1.png.
            counter++;
        Application.CaptureScreenshot("screen"+counter+".png");
        }
	}
}
