using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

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
