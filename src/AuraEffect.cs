/*
 * Makes the sprite pulse: each frame its scale is multiplied by a factor that switches between
 * shrinking and growing at fixed size bounds.
 */
using UnityEngine;

public class AuraEffect : MonoBehaviour
{
    private SpriteRenderer sr;

    private float scaleCoeff = .95f; 

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale *= scaleCoeff;
        // Growth runs until the scale magnitude passes 0.7 and shrinking runs until it reaches
        // 0.3, so the factor does not flip every frame between the bounds.
        if (transform.localScale.magnitude <= .3f)
        {
            scaleCoeff = 1.05f;
        }
        else if(transform.localScale.magnitude > .7f)
        {
            scaleCoeff = .95f; 
        }
    }
}
