/*
 * Destroys any object tagged "Hurdle" that enters this object's trigger collider.
 */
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

    public virtual void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.transform.tag.Equals("Hurdle"))
		{
			UnityEngine.Object.Destroy(obj.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
