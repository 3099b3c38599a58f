using UnityEngine;

public class PulseScript : MonoBehaviour
{
    private AutoScaleScript autoScale;

    // Start is called before the first frame update
    void Start()
    {
        autoScale = GetComponent<AutoScaleScript>();
    }

    void LateUpdate()
    {
        Vector2 prefScale = autoScale.GetPreferedScale();

        // PULSE
        float timer = Mathf.Sin(Time.time);
        // Scale swings between 0.95 and 1.05 of the preferred scale, one cycle every 2π seconds.
        float pulseScale = timer / 20f + 1;

        // APPLY
        transform.localScale = prefScale * pulseScale;
    }
}
