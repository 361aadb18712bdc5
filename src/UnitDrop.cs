/*
 * Serializable pairing of a droppable GameObject with a numeric weight.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitDrop
{
	public UnityEngine.GameObject drop;
	public float weight;
}
