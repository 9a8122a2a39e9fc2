/*
 * Moves its object forward along world z at 30 units per second, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class BikeControlMain : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        var position = gameObject.transform.position;
        position.z += Time.deltaTime * 30;
        gameObject.transform.position = position;
    }

    public virtual void Main()
    {
    }
}
