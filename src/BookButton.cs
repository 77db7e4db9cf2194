/*
 * Hooks its UI_Button on Start. On click it broadcasts OnBookSelected through Messenger, with this
 * button's bookType.
 */
using UnityEngine;

public class BookButton : MonoBehaviour {

    private UI_Button btnLevelSelect;

    public BookType bookType;

    // Use this for initialization
    void Start() {
        btnLevelSelect = GetComponent<UI_Button>();
        btnLevelSelect.AddEventListener(gameObject, "onLevelSelect", "onSelectionChanged");
    }

    void onLevelSelect() {
        Messenger<BookType>.Invoke("OnBookSelected", bookType);
    }
}
