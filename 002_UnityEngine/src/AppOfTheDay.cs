using UnityEngine;

/// <summary>The home button that opens the app of the day.</summary>
public class AppOfTheDay : MonoBehaviour
{
}
