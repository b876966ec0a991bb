/*
 * Moves anima around the position it had at Start, using sine and cosine of the time elapsed. With
 * circle set, it traces a circle of radius amplitude, and otherwise it swings back and forth along
 * one axis.
 */
using UnityEngine;

public class LevitateAnimation : MonoBehaviour
{
    [SerializeField] private GameObject anima;
    [SerializeField] private float speed;
    [SerializeField] private float amplitude;
    [SerializeField] private float offset;
    [SerializeField] private bool xAxis;
    [SerializeField] private bool circle;

    private Vector2 _animaPosition;
    private float elapsedTime;

    private void Start()
    {
        // The base is captured once, so later moves of anima by other code are overwritten each
        // frame.
        _animaPosition = anima.transform.position;
        elapsedTime = 0;
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;

        // offset is a phase in multiples of π, so 1 starts half a cycle ahead; one cycle lasts 2π
        // / speed seconds.
        float movementOffset = Mathf.Sin(((offset) * Mathf.PI) + (elapsedTime * speed)) * amplitude;
        float movementValue = Mathf.Cos(((offset) * Mathf.PI) + (elapsedTime * speed)) * amplitude;

        if (xAxis)
        {
            if (circle)
            {
                // Subtracting the cosine here runs the circle the opposite way from the other
                // circle branch.
                anima.transform.position = new Vector2(_animaPosition.x + movementOffset, _animaPosition.y - movementValue);
            }
            else
            {
                anima.transform.position = new Vector2(_animaPosition.x + movementOffset, _animaPosition.y);
            }
        }
        else
        {
            if (circle)
            {
                anima.transform.position = new Vector2(_animaPosition.x + movementOffset, _animaPosition.y + movementValue);
            }
            else
            {
                anima.transform.position = new Vector2(_animaPosition.x, _animaPosition.y + movementOffset);
            }
        }
    }
}
