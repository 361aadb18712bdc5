/*
 * FindAll empties the receiver and source lists and adds nothing back to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_TemperaturesFinder : MonoBehaviour {

	public List<WS_TemperatureReceiver> receivers;
	public List<WS_TemperatureSource> sources;

	void Start () {

	}

	void Update () {
	
	}

	public void FindAll () {
		receivers.Clear ();
		sources.Clear ();

	}
}
