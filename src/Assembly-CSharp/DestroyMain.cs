using System;
using UnityEngine;

[global::System.Serializable]
public class DestroyMain : MonoBehaviour
{
	public DestroyMain()
	{
	}

    public virtual void Start()
	{
	}

    public virtual void Update()
	{
	}

    public virtual void OnTriggerEnter(Collider bj)
	{
		if (bj.gameObject.transform.tag.Equals("Hurdle"))
		{
			UnityEngine.Object.Destroy(bj.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
