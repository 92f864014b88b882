using RenmeNia.Core.Logging;

namespace RenmeNia.Core.Services.Logging
{
    /// <summary>
    /// interface covering the tracer functionality
    /// </summary>
    public interface ITracerService : RenmeNia.Core.Services.Dependency.IAbstractService
    {
        /// <summary>
        /// transform if it is desired to trace
        /// </summary>
        bool IsTraced { get; }

        /// <summary>
        /// accompany the minimum time promoting a trace file entry 
        /// </summary>
        int TracerMinTime { get; }

        /// <summary>
        /// deactivate all traces
        /// </summary>
        void Disable();

        /// <summary>
        /// initiate logging in order to tracer file
        /// </summary>
        /// <param name="isStandardEnabled"></param>
        /// <param name="isRanorex"></param>
        /// <param name="forceInit"></param>
        void Init(bool isStandardEnabled = false,
            bool isRanorex = false,
            bool forceInit = false);

        /// <summary>
        /// creates a Tracer
        /// </summary>
        /// <param name="name">name of the tracer file</param>
        /// <returns>Tracer Instance</returns>
        RenmeNia.Core.Logging.Tracer Get(string name);

        /// <summary>
        /// Build stack as a multiline string
        /// </summary>
        /// <param name="stackDepth"></param>
        /// <returns></returns>
        string GetStack(int stackDepth);

        /// <summary>
        /// build DLL name as a string
        /// </summary>
        /// <param name="stackDepth">max number of hirarchies</param>
        /// <returns>DLL name</returns>
        string GetDllCalledAPI(int stackDepth);
    }
}
