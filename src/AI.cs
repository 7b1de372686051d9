/*
 * Gives each spawned character a random sprite from sprites, then a coroutine waits clipLength
 * seconds and destroys the whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class AI : MonoBehaviour
{
    public float clipLength = 5;
    public Animator animator;
    public GameObject L_Leg;
    public GameObject R_Leg;
    public bool killed;
    public Sprite[] sprites;

    void Start()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(endAnimation(clipLength));
        // The int overload excludes the upper bound, so any index from 0 to sprites.Length - 1 can
        // be picked.
        GetComponent<SpriteRenderer>().sprite = sprites[UnityEngine.Random.RandomRange(0, sprites.Length)];
    }
    IEnumerator endAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }
}
