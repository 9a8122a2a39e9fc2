/*
 * Unity component that only exposes two assignable audio clips; its Start, Update and Main bodies
 * are empty.
 */
using System;
using UnityEngine;

[global::System.Serializable]
public class BikeSound : MonoBehaviour
{
	public AudioClip eng_start;

	public AudioClip eng_drive;

	public BikeSound()
	{
	}

    public virtual void Start()
	{
	}

    public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
