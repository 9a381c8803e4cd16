/*
 * Exposes one assignable GameObject field; its Start and Update methods do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TankDestroyedScript : MonoBehaviour
{
	public GameObject TankDestroyed;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
