/*
 * Swaps a sprite so the object faces the player horizontally, comparing the player's x with this
 * object's x captured in Start.
 */
using UnityEngine;

public class LookPlayer : MonoBehaviour
{
    public Transform selfTransform;
    public Rigidbody2D RBPlayer;
    public SpriteRenderer spr;
    public Sprite leftSprite;
    public Sprite rightSprite;


    private bool _lookingLeft;
    private Vector3 _playerPosition;
    private Vector3 _selfPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so if this object moves later, the comparison still uses its starting x.
        _selfPosition = selfTransform.position;
        _lookingLeft = true;
    }

    // Update is called once per frame
    void Update()
    {
        _playerPosition = RBPlayer.transform.position;

        // The flag keeps the sprite from being reassigned every frame, and an equal x changes
        // nothing.
        if (_lookingLeft && _selfPosition.x < _playerPosition.x)
        {
            _lookingLeft = false;
            spr.sprite = rightSprite;
        }

        if (!_lookingLeft && _selfPosition.x > _playerPosition.x)
        {
            _lookingLeft = true;
            spr.sprite = leftSprite;
        }
    }
}
