/*
 * The kinds of pin. Several names stand for one kind: the engine's names (POINT_IN, EDGE_IN, ...),
 * the names Component and UserControl dispatch on (DataIn, ControlIn, ...) and the names the
 * blocks declare their pins with (Input, Output, ...). OutOfProcess adds nothing to a pin's kind,
 * so Output | OutOfProcess is still an output.
 */
namespace TalroRix
{
	public enum PinType
	{
		NONE = 0,
		Invalid = NONE,
		Other = NONE,
		NotApplicable = NONE,
		OutOfProcess = NONE,

		POINT_IN = 1,
		DataIn = POINT_IN,
		Input = POINT_IN,
		Object = POINT_IN,
		String = POINT_IN,
		Boolean = POINT_IN,

		EDGE_IN = 2,
		ControlIn = EDGE_IN,
		SignalIn = EDGE_IN,

		LEVEL_IN = 3,
		SliderIn = LEVEL_IN,
		StreamIn = LEVEL_IN,

		PARAM_IN = 4,
		ActionIn = PARAM_IN,
		Action = PARAM_IN,

		ResetIn = 5,

		POINT_OUT = 6,
		ParameterOut = POINT_OUT,
		DataOut = POINT_OUT,
		Output = POINT_OUT,

		IPARAM_OUT = 7,
		ControlOut = IPARAM_OUT
	}
}
