using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BikeControlMain : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        float num = gameObject.transform.position.z + Time.deltaTime * 30;
        var vector = gameObject.transform.position;
        float num2;
        vector.z = num2 = num;
        Vector3 vector2;
        gameObject.transform.position = vector2 = vector;
    }

    public virtual void Main()
    {
    }
}
