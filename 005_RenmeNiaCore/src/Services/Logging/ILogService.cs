namespace RenmeNia.Core.Services.Logging
{
    /// <summary>
    /// interface which covers desired logging calls
    /// </summary>
    public interface ILogService : RenmeNia.Core.Services.Dependency.IAbstractService
    {
        /// <summary>
        /// returns Directory
        /// </summary>
        string DirectoryPath { get; }

        /// <summary>
        /// create the logfile if it does not exist
        /// </summary>
        /// <param name="isStandardEnabled"></param>
        void Create(bool isStandardEnabled);

        /// <summary>
        /// logging function
        /// </summary>
        /// <param name="id">logfile</param>
        void Out(string id);

        /// <summary>
        /// log with message
        /// </summary>
        /// <param name="id">logfile</param>
        /// <param name="msg">message to log</param>
        void Out(string id, string msg);

        /// <summary>
        /// log with type and message
        /// </summary>
        /// <param name="id">logfile</param>
        /// <param name="type">type</param>
        /// <param name="msg">message to log</param>
        void Out(string id, string type, string msg);

        /// <summary>
        /// Blockausgabe protokolliert.
        /// </summary>
        /// <param name="id">Name der Protkolldatei</param>
        /// <param name="msg">auszugebende Nachricht</param>
        /// <param name="level">Textlevel</param>
        /// <param name="timeStamp">ggf. Zeitstempelstring</param>
        void SectionOut(string id,
            string msg,
            int level,
            string timeStamp);
    }
}
