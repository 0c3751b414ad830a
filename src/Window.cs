using UnityEngine;

/// <summary>
/// The dialog from the prefab "other/window", named "WindowMenu". OK sends the message to the
/// target when there is one; either button closes it. An alert has only the OK button.
/// </summary>
public class Window : MonoBehaviour
{
	public tk2dTextMesh text;
	public tk2dTextMesh okText;
	public tk2dTextMesh cancelText;
	public tk2dButton okButton;
	public tk2dButton cancelButton;
	
	GameObject target;
	string message;
	
	public static void CreatWindow(GameObject _target,string _message,string _text,string ok,string cancel)
	{
		Window w=Creat(_target,_message,_text,ok);
		w.cancelText.text=cancel;
		w.cancelText.Commit();
		w.cancelButton.ButtonPressedEvent+=w.OnCancel;
	}
	
	public static void CreatAlert(GameObject _target,string _message,string _text,string ok)
	{
		Window w=Creat(_target,_message,_text,ok);
		w.cancelButton.gameObject.SetActiveRecursively(false);
	}
	
	static Window Creat(GameObject _target,string _message,string _text,string ok)
	{
		GameObject obj=(GameObject)Instantiate(Resources.Load("other/window"));
		obj.name="WindowMenu";
		Window w=obj.GetComponent<Window>();
		w.target=_target;
		w.message=_message;
		w.text.text=_text;
		w.text.Commit();
		w.okText.text=ok;
		w.okText.Commit();
		w.okButton.ButtonPressedEvent+=w.OnOk;
		return w;
	}
	
	private void OnOk(tk2dButton evt)
	{
		if(target!=null)
		{
			target.SendMessage(message);
		}
		Destroy(gameObject);
	}
	
	private void OnCancel(tk2dButton evt)
	{
		Destroy(gameObject);
	}
}
