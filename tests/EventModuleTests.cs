/*
 * Checks EventModule's two-stage delivery. fireOut only queues the event, and processInEvents
 * leaves out events alone. processOutEvents then calls the named method, with the fired arguments,
 * on every registered receiver.
 */
using System.Collections.Generic;
using dscore;
using Xunit;

public class EventModuleTests
{
    class Receiver
    {
        public List<string> calls = new List<string>();

        public void onResult(byte code, string data)
        {
            // Each call is logged as code:data so that arguments and count can be compared.
            calls.Add(code + ":" + data);
        }
    }

    [Fact]
    public void FiredEventsWaitForProcessingThenReachEveryRegisteredMethod()
    {
        Receiver first = new Receiver();
        Receiver second = new Receiver();
        EventModule.registerOut("testResult", first, "onResult");
        EventModule.registerOut("testResult", second, "onResult");

        EventModule.fireOut("testResult", (byte)2, "timeout");
        Assert.Empty(first.calls);
        EventModule.processInEvents();
        Assert.Empty(first.calls);
        EventModule.processOutEvents();
        Assert.Equal(new[] { "2:timeout" }, first.calls);
        Assert.Equal(new[] { "2:timeout" }, second.calls);

        EventModule.deregisterOut(first);
        EventModule.fireOut("testResult", (byte)0, "a,b");
        EventModule.processOutEvents();
        Assert.Single(first.calls);
        Assert.Equal(2, second.calls.Count);
        // The registry is static and shared with other tests in the process, so the second
        // receiver is removed too.
        EventModule.deregisterOut(second);
    }
}
