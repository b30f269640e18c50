using UnityEngine;

/// <summary>A level boss.</summary>
public class Boss : MonoBehaviour
{
}
