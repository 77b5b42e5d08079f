/*
 * Wires this object's Button so each click calls OnClick, whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeLine : MonoBehaviour {
    Button button;
    private void Start() {
        button = GetComponent<Button>();
        button.onClick.AddListener(() => {
            OnClick();
        });
    }
    public void OnClick() {
    }
}
