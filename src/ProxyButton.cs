using UnityEngine;

/// <summary>
/// Lets an EZ GUI button call a method that takes an argument: the button invokes ButtonHasBeenHit,
/// which sends messageToSend with parameter to objectToSendMessageTo.
/// </summary>
public class ProxyButton : MonoBehaviour {

	public string messageToSend;
	public Transform objectToSendMessageTo;
	public object parameter;

	public void ButtonHasBeenHit() {
		objectToSendMessageTo.SendMessage(messageToSend, parameter);
	}
}
