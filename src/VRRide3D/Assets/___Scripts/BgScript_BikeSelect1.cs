/*
 * Scrolls two road pieces left along x each frame. Once the tracked piece i reaches x 0.02 or
 * less, it advances i cyclically and snaps the newly indexed piece to x 124, so the pieces
 * leapfrog.
 */
using System;
using UnityEngine;

[Serializable]
public class BgScript_BikeSelect1 : MonoBehaviour
{
    public float speed;

    public GameObject[] road_;

    private float min_point;

    private float max_point;

    /// <summary>
    /// Index of the piece being watched; it starts at 1, so road_[1] is checked first.
    /// </summary>
    public int i;

    public BgScript_BikeSelect1() => i = 1;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

        // Only road_[0] and road_[1] ever move, but i cycles through every index of road_.
        if (!(road_[i].transform.position.x <= 0.02f))
        {
            var position = road_[0].transform.position;
            position.x -= Time.deltaTime * speed;
            road_[0].transform.position = position;
            position = road_[1].transform.position;
            position.x -= Time.deltaTime * speed;
            road_[1].transform.position = position;
            return;
        }

        // Wraps around; with two pieces, i alternates 1, 0, 1, and so on.
        if (i >= road_.Length - 1)
        {
            i = 0;
        }
        else
        {
            i++;
        }

        var start = road_[i].transform.position;
        start.x = 124;
        road_[i].transform.position = start;
    }

    public virtual void Main()
    {
    }
}
