// Stand-in for Unity's Animator: parameters and IK values are kept; the current state (its full
// name and tag) is set by the host, as the controller assets are not in these sources.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { RightHand }

	public struct AnimatorStateInfo
	{
		internal string name, tag;
		/// <summary>
		/// Only an exact match with the stored full name counts here, while Unity also accepts the
		/// short state name without its layer prefix.
		/// </summary>
		public bool IsName(string name) => this.name == name;
		public bool IsTag(string tag) => this.tag == tag;
	}

	public class Animator : Component
	{
		public string state = "Base Layer.Blend Tree";
		public string stateTag = "";
		Dictionary<string, object> values = new Dictionary<string, object>();

		internal override Component Clone()
		{
			var a = (Animator)base.Clone();
			a.values = new Dictionary<string, object>(values);
			return a;
		}

		/// <summary>
		/// The layer index is ignored here.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state, tag = stateTag };

		T Get<T>(string key) => values.TryGetValue(key, out var v) ? (T)v : default;
		public void SetInteger(string name, int value) => values[name] = value;
		public int GetInteger(string name) => Get<int>(name);
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		public void SetFloat(string name, float value) => values[name] = value;

		public void SetLookAtWeight(float weight) => values["LookAtWeight"] = weight;
		public void SetLookAtPosition(Vector3 position) => values["LookAtPosition"] = position;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => values[goal + "PositionWeight"] = value;
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) => values[goal + "RotationWeight"] = value;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => values[goal + "Position"] = goalPosition;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => values[goal + "Rotation"] = goalRotation;
		public float GetIKPositionWeight(AvatarIKGoal goal) => Get<float>(goal + "PositionWeight");
		public Vector3 GetIKPosition(AvatarIKGoal goal) => Get<Vector3>(goal + "Position");
	}

	public class NavMeshAgent : Component
	{
	}
}
