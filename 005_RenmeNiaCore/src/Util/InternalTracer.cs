using RenmeNia.Core.Logging;

namespace RenmeNia.Util.InternalDebug
{
    /// <summary>
    /// The tracers of the application's start, framework and diagram layout, switched on by name in the registry value "Tracers".
    /// </summary>
    public static class InternalTracer
    {
        public static Tracer Startup => Tracer.Get("Startup");
        public static Tracer Framework => Tracer.Get("Framework");
        public static Tracer Diagram => Tracer.Get("Diagram");
    }
}
