/*
 * Drives a punch-through helper through its four steps. At each step it checks the step number and
 * the direction the record travels next: client to router, router to host, host to router, then
 * router to clients. It then checks that a Serialize and Deserialize round trip keeps the network,
 * the direction and the formatted summary.
 */
using System.Net;
using WebSockets.Common.Punchthrough;
using Xunit;

namespace WebSockets.Common.Tests
{
	public class PunchThroughHelperTests
	{
		/// <summary>
		/// Returns a helper that has completed all four steps, so the tests below start from the
		/// finished exchange.
		/// </summary>
		private static clsPunchThroughHelper Exchange()
		{
			var helper = new clsPunchThroughHelper("Office", new IPEndPoint(IPAddress.Parse("::ffff:192.168.1.5"), 5000), new IPEndPoint(IPAddress.Parse("203.0.113.7"), 6000));
			Assert.Equal(1, helper.CurrentStep);
			Assert.Equal(enumPunchthroughInformationDirection.clientToRouter, helper.CurrentInformationDirection);
			helper.SetStep2("client1");
			Assert.Equal(2, helper.CurrentStep);
			Assert.Equal(enumPunchthroughInformationDirection.routerToHost, helper.CurrentInformationDirection);
			helper.SetStep3("host1", new IPEndPoint(IPAddress.Parse("10.0.0.2"), 7000), new IPEndPoint(IPAddress.Parse("198.51.100.9"), 8000));
			Assert.Equal(3, helper.CurrentStep);
			Assert.Equal(enumPunchthroughInformationDirection.hostToRouter, helper.CurrentInformationDirection);
			helper.SetStep4();
			Assert.Equal(4, helper.CurrentStep);
			Assert.Equal(enumPunchthroughInformationDirection.routerToClients, helper.CurrentInformationDirection);
			return helper;
		}

		[Fact]
		public void ExchangeGoesThroughFourStepsAndSurvivesXml()
		{
			var helper = Exchange();
			var copy = clsPunchThroughHelper.Deserialize<clsPunchThroughHelper>(clsPunchThroughHelper.Serialize(helper));

			Assert.Equal("192.168.1.5", copy.ClientInternalIP);
			Assert.Equal(helper.GetFormatedInfo(), copy.GetFormatedInfo());
			Assert.Equal(helper.Network, copy.Network);
			Assert.Equal(helper.CurrentInformationDirection, copy.CurrentInformationDirection);
		}

		[Fact]
		public void FormatedInfoShowsClientAndHostEndpoints()
		{
			var info = Exchange().GetFormatedInfo();
			// Each party is shown as its name, then locl:[ip:port] for the local endpoint and
			// remt:[ip:port] for the remote one.
			Assert.Contains("Client: client1 locl:[192.168.1.5:5000]", info);
			Assert.Contains("remt:[203.0.113.7:6000]", info);
			Assert.Contains("Host: host1 locl:[10.0.0.2:7000]", info);
			Assert.Contains("remt:[198.51.100.9:8000]", info);
		}
	}
}
