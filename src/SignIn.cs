using UnityEngine;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class SignIn : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }
}
