/*
 * Event data for the end of documentation generation: whether it succeeded and an error message,
 * both fixed at construction.
 */
using System;

namespace RenmeNia.ApplicationFramework.Public
{
	public class DocuGenerationFinishedEventArgs : EventArgs
	{
		public bool IsSuccess { get; private set; }

		public string ErrorMessage { get; private set; }

		public DocuGenerationFinishedEventArgs(bool isSuccess, string errorMessage)
		{
			IsSuccess = isSuccess;
			ErrorMessage = errorMessage;
		}
	}
}
