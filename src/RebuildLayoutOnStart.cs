/*
 * Forces this object's RectTransform layout to rebuild immediately, once, when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RebuildLayoutOnStart : MonoBehaviour
{
    private void Start()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
