/*
 * Moves fish sideways by a fixed step each physics tick, reversing and mirroring it at either
 * limit.
 */
using UnityEngine;

public class LinearMove : MonoBehaviour
{
    [SerializeField] private GameObject fish;
    [SerializeField] private float speed;
    [SerializeField] private int limitRight;
    [SerializeField] private int limitLeft;

    void Start()
    {
        // Scaled once, so an inspector value of 5 moves 0.05 units per FixedUpdate.
        speed *= 0.01f;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        fish.transform.position = new Vector2(fish.transform.position.x + speed, fish.transform.position.y);

        // Checked after the step, so the fish can pass a limit by up to one step before turning.
        if ((fish.transform.position.x >= limitRight) || (fish.transform.position.x <= limitLeft))
        {
            speed = -speed;
            fish.transform.localScale = new Vector2(-fish.transform.localScale.x, fish.transform.localScale.y);
        }
    }
}
