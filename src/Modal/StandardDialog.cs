/*
 * An OK dialog with a title and a text. CreateOK builds it from RESOURCE_PATH, whose content must
 * be a StandardDialog for the cast to succeed, runs Init before setting the labels, and OnOK
 * closes it.
 */
namespace Zenmetor.ContractKiller3.Modal
{
	public class StandardDialog : ModalDialogContent
	{
		public const string RESOURCE_PATH = "GUI/Common/Prefabs/StandardDialog";

		public UILabel Title;
		public UILabel Text;

		public static StandardDialog CreateOK(string title, string text)
		{
			StandardDialog dialog = ModalDialog.CreateFrom(RESOURCE_PATH) as StandardDialog;
			dialog.Init();
			dialog.Title.text = title;
			dialog.Text.text = text;
			return dialog;
		}

		public void OnOK()
		{
			Destroy();
		}
	}
}
