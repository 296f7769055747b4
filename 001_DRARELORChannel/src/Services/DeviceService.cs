/*
 * Logs a step's cost inside a trace span that ends when the method returns. With no default tracer
 * the span is null, which using allows.
 */
using System;
using NewLife.Log;

namespace DRARELOR.Channel.Services
{
    /// <summary>
    /// 设备埋点：记录各环节耗时
    /// </summary>
    public class DeviceService : IDeviceService
    {
        public void TraceCost(String type, Int32 cost, String name)
        {
            using var span = DefaultTracer.Instance?.NewSpan(name, type);
            XTrace.WriteLine($"[{type}]{name} 耗时{cost}ms");
        }
    }
}
