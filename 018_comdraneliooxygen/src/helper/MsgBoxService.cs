/*
 * Shows modal question and message dialogs. Each method builds a QuestionViewModel with a dialog
 * type or button captions, sets it as the DataContext of a new QuestionWindowCommand and blocks in
 * ShowDialog. The answer is read from vm.Results only after the window has closed, so the dialog
 * has to set its result on the view model before it closes.
 */
using System.Windows;
using com.dranelio.oxygen.tools;
using com.dranelio.oxygen.viewmodel.tools;

namespace com.dranelio.oxygen.helper
{
	public class MsgBoxService
	{
		public static bool AskYesNo(string title, string display, string question)
		{
			var vm = new QuestionViewModel(title, display, question, DialogBoxType.YesNo);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
			// Any result other than YesButton, such as a window closed without an answer, yields
			// false.
			return (vm.Results == ResultsDialogBox.YesButton);
		}

		public static bool AskForConfirmation(string title, string display, string question)
		{
			var vm = new QuestionViewModel(title, display, question, DialogBoxType.OkCancel);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
			return (vm.Results == ResultsDialogBox.OkButton);
		}

		public static ResultsDialogBox AskOptions(string title, string display, string question, string captionbutton1, string captionbutton2, string captionbutton3)
		{
			var vm = new QuestionViewModel(title, display, question, captionbutton1, captionbutton2, captionbutton3);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
			
			// Returns the raw result so callers can tell which of the three captioned buttons was
			// chosen.
			return vm.Results;
		}

		
		public static void ShowWarning(string title, string display)
		{
			var vm = new QuestionViewModel(title, display, "", DialogBoxType.MessageBox);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
		}
		public static void ShowWarning(string display)
		{
			var vm = new QuestionViewModel("", display, "", DialogBoxType.MessageBox);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
		}
		public static void ShowError(string display)
		{
			var vm = new QuestionViewModel("Error", display, "", DialogBoxType.MessageBox);
			var w = new QuestionWindowCommand { DataContext = vm };
			w.ShowDialog();
		}
	}
}
