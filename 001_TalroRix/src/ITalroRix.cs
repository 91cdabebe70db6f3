/*
 * The members through which Wire and Diagram reach any block, Component or UserControl alike:
 * names for the design-time code, and the wiring state that Wire.Initialize and the wires set.
 */
namespace TalroRix
{
	public interface ITalroRix
	{
		string Namespace { get; set; }
		string FormName { get; set; }
		string ControlName { get; set; }
		object Tag { get; set; }
		bool GetDiagramInitiated();
		void SetDiagramInitiated(bool value);
		bool GetIsWired();
		void SetIsWired(bool value);
		bool GetControlInConnected();
		void SetControlInConnected(bool value);
		bool GetPropertyValid(string propName);
		void SetPropertyValid(string propName, bool bValid);
		void ShowHelp();
		void QuickHelp();
		bool ShowPropertyPages();
		PinType GetPinType(string propName);
	}
}
