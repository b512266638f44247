/*
 * Makes a sprite or UI image throb: each frame its scale swings around the scale it had in Awake,
 * and its alpha rises and falls on the same sine.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pulse : MonoBehaviour
{
    public float amplitude;

    public float speed;

    private float timer;

    private Vector3 defScale;

    private SpriteRenderer spriteRenderer;

    private Image image;

    private Color defColor;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        image = GetComponent<Image>();
        defScale = transform.localScale;
        // One of the two components must be present; the SpriteRenderer is used when both exist.
        defColor = spriteRenderer != null ? spriteRenderer.color : image.color;
    }

    private void OnEnable()
    {
        timer = 0f;
    }

    private void Update()
    {
        timer += speed * Time.deltaTime;
        transform.localScale = defScale + Vector3.one * (amplitude * Mathf.Sin(timer));
        // Alpha runs from 0.25 to 1.75, so the original alpha is not kept.
        defColor.a = 1f + 0.75f * Mathf.Sin(timer);
        if (spriteRenderer != null)
        {
            spriteRenderer.color = defColor;
        }
        else
        {
            image.color = defColor;
        }
    }
}
