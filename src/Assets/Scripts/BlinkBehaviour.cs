/*
 * Pulses an Image's alpha each frame by adding _direction to it, and switches to a 0.02 step down
 * or up once alpha reaches 1 or 0, so the image fades out and back in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkBehaviour : MonoBehaviour {

    private float _direction;
    private Image _image;

    // Use this for initialization
    void Start () {

        _direction = 1;
        _image = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {

        var alphaDelta = new Color(0f, 0f, 0f, _direction);
        _image.color += alphaDelta;
        if (_image.color.a >= 1)
        {
            _direction = -0.02f;
        }
        else if (_image.color.a <= 0)
        {
            _direction = 0.02f;
        }
    }
}
