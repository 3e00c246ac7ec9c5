/*
 * Exposes the attached GoogleAnalyticsV4 component through a static field for the logging calls in
 * other scripts.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static GoogleAnalyticsV4 googleAnalytics;

    void Awake()
    {
        googleAnalytics = GetComponent<GoogleAnalyticsV4>();
    }
}
