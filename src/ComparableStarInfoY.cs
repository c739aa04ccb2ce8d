/*
 * Compares two GameObjects by the SpriteRow of their BlockMode components, so a sort with this
 * comparer orders them by ascending row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ComparableStarInfoY : IComparer<GameObject>
{
    
    public int Compare(GameObject s1, GameObject s2)
    {
        return s1.GetComponent<BlockMode>().SpriteRow.CompareTo(s2.GetComponent<BlockMode>().SpriteRow);
    }
}
