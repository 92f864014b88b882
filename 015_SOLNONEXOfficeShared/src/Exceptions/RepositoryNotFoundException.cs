using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when no repository was found.
    /// </summary>
    public class RepositoryNotFoundException : Exception {
        public string RepositoryName { get; private set; }

        public RepositoryNotFoundException(string message, string repositoryName) : base(message) {
            RepositoryName = repositoryName;
        }
    }
}
