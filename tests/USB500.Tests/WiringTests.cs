using Xunit;
using TalroRix;

namespace USB500.Tests
{
	public class WiringTests
	{
		[Fact]
		public void PinKindsShareTheEnginesValues()
		{
			Assert.Equal(PinType.DataIn, PinType.Input);
			Assert.Equal(PinType.ParameterOut, PinType.Output | PinType.OutOfProcess);
			Assert.Equal(PinType.ControlIn, PinType.SignalIn);
		}
	}
}
