/*
 * Unity component that exposes an HQCard GameObject field; its Awake and Start hooks are empty.
 */
using UnityEngine;

public class PlayerSetup : MonoBehaviour
{
    public GameObject HQCard;

    void Awake()
    {
    }

	void Start ()
    {

	}
}
