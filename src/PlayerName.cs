/*
 * Keeps the player's name in PlayerPrefs under the PlayerName key. Awake fills this object's
 * InputField from it, with a default when the key is unset, and the text is saved each time
 * editing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerName : MonoBehaviour
{
    [Header("姓名输入框")]
    [SerializeField]
    InputField field;

    void Awake()
    {
        Debug.Log("PlayerName Awake");

        // Replaces any inspector-assigned field with the InputField on this same object.
        field = GetComponent<InputField>();

        field.text = PlayerPrefs.GetString("PlayerName", "高手请改名");

        field.onEndEdit.AddListener(delegate { SaveName(); });
    }

    void SaveName()
    {
        Debug.Log("保存玩家姓名:" + field.text);

        PlayerPrefs.SetString("PlayerName", field.text);
    }
}
