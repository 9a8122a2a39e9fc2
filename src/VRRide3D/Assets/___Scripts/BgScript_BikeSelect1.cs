using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;
using Object = UnityEngine.Object;

[Serializable]
public class BgScript_BikeSelect1 : MonoBehaviour
{
    public float speed;

    public GameObject[] road_;

    private float min_point;

    private float max_point;

    public int i;

    public BgScript_BikeSelect1() => i = 1;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

        if (!(road_[i].transform.position.x <= 0.02f))
        {
            float position = road_[0].transform.position.x - Time.deltaTime * speed;
            var vector = road_[0].transform.position;
            float num;
            vector.x = num = position;
            Vector3 vector2;
            road_[0].transform.position = vector2 = vector;
            position = road_[1].transform.position.x - Time.deltaTime * speed;
            vector = road_[1].transform.position;
            float num2;
            vector.x = num2 = position;
            Vector3 vector3;
            road_[1].transform.position = vector3 = vector;
            return;
        }

        if (i >= road_.Length - 1)
        {
            i = 0;
        }
        else
        {
            i++;
        }

        int num3 = 124;
        var vector4 = road_[i].transform.position;
        float num4;
        vector4.x = num4 = num3;
        Vector3 vector5;
        road_[i].transform.position = vector5 = vector4;
    }

    public virtual void Main()
    {
    }
}
