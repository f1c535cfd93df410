/*
 * Toggles its own GameObject's visibility, starting hidden from Awake until Show is called.
 */
using UnityEngine;

public class InvalidInputMessageController : MonoBehaviour
{
    private void Awake()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
