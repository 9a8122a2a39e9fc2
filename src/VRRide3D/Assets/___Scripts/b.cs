/*
 * Polls the Escape key each frame but does nothing when it is held.
 */
using System;
using UnityEngine;

[Serializable]
public class b : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }

    }

    public virtual void Main()
    {
    }
}
