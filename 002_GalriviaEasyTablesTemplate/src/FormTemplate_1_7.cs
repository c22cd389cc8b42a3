namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Dialog that reports through IsChanged whether it changed anything.
	/// </summary>
	public class FormTemplate_1_7 : Galrivia.EasyTables.Template.FormTemplate_0_1 {
	private bool _IsChanged = false;

	public bool IsChanged {
		get { return _IsChanged; }
		protected set { _IsChanged = value; }
	}
	}
}
