using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating points text; the prefab's own AutoDestroy removes it.
/// </summary>
public class TxtScoreControl : MonoBehaviour
{
    public void Init(int s)
    {
        GetComponent<Text>().text = s.ToString();
    }
}
