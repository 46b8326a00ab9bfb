/*
 * Keeps the references of a shared UI, with Instance set in Awake so callers in any scene can
 * reach it, and fills one message panel from a GenericUIMessage. Showing a message removes the
 * button's earlier listeners, so a click runs only the latest action, and the click does not hide
 * the panel; the action must call hideGenericMessage itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericUIMessage {

	public string Title;
	public string Message;
	public string PositiveButtonText;
	public System.Action PositiveBTNAction;
}

public class CrossSceneUIHandler : MonoBehaviour {

	public static CrossSceneUIHandler Instance;

	public GameObject genericMessagePanel;
	public Text genericMessageTitle, genericMessageText, positiveButtonText, coinsAmountText;
	public Button positiveButton;

	void Awake () {
		Instance = this;
	}

	public void showGennericMessage (GenericUIMessage message) {
		genericMessageTitle.text = message.Title;
		genericMessageText.text = message.Message;
		positiveButtonText.text = message.PositiveButtonText;
		positiveButton.onClick.RemoveAllListeners();
		positiveButton.onClick.AddListener(message.PositiveBTNAction);
		genericMessagePanel.SetActive(true);
	}

	public void hideGenericMessage () {
		genericMessagePanel.SetActive(false);
	}

	public void UpdateCoinsAmount () {
		coinsAmountText.text = DAO.TotalCoinsCollected.ToString();
	}
}
