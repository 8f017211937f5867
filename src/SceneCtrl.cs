using UnityEngine;

/// <summary>
/// Base of the panels; PanelManager knows a panel by its GameObject's name.
/// </summary>
public class SceneCtrl : MonoBehaviour
{
}
