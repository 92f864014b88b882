/*
 * Wraps a subscription account for display in a tree. The display name is built once in the
 * constructor, while the tooltip is rebuilt on every read. The tooltip only gets content when
 * Ino.Debug is set: a header for a missing or expired license, and one line per product in the
 * license pool with its expiry date. If neither exists, it returns null.
 */
using System.Text;
using System.Windows.Controls;
using System.Globalization;
using RenmeNia.ApplicationFramework.Services;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.RestServices;
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.Windows.ScreenTip;


namespace RenmeNia.ApplicationFramework.Services
{
    /// <summary>
    /// Account TreeNode
    /// </summary>
    public class AccountNode
    {
        /// <summary>
        /// Get the name to display
        /// </summary>
        public string AccountName { get; private set; }
        /// <summary>
        /// Get the corresponding account
        /// </summary>
		internal Account Account { get; private set; }
		/// <summary>
		/// Check if licenses are valid
		/// </summary>
		internal bool HasValidLicenses { get { return SubscriptionService.IsValidInnovatorAccount(Account); } }

		/// <summary>
        /// ToolTip
        /// </summary>
        public ToolTip AccountNodeToolTip
        {
            get  
            {
				// Both texts start null and stay null unless the checks below set them, which
				// makes the getter return null.
				string headerText = null;
				string classText = null;
				// Floor for the tooltip width passed to GetTableTip; it is raised below when
				// license lines are long.
				int minWidth = 200;
				if (Ino.Debug)
                {
					// The no-license check runs first, so an account failing it gets only that
					// header and never the expired one.
					if (!SubscriptionService.IsInnovatorAccount(Account))
                    {
						headerText = Nls.NlsWin.SubscriptionNoLicense;
					}
					else if (!SubscriptionService.IsValidInnovatorAccount(Account))
                    {
						headerText = Nls.NlsWin.SubscriptionLicenseExpired;
					}

					// A null pool leaves classText null, so only the header, if any, is shown.
					if (Account.LicensePool != null)
					{
						//Zeilen Formatieren
						int maxTextLen = 0;
						StringBuilder sb = new StringBuilder();
						foreach (RestServices.SubscriptionClient.Classes.Product product in Account.LicensePool)
						{
							// The newline goes before every line except the first, so the text has
							// no trailing break.
							if (sb.Length > 0)
							{
								sb.Append("\n");
							}
							//Lizenz mit Gültigkeitsdatum als Zeile
							string licString = product.License.DisplayString;
							string validUntill = product.ValidUntil.ToString(CultureInfo.CurrentCulture);
							string all = licString + "\t(" + validUntill + ")";
							// Tracks the longest line in characters, counting the tab and
							// parentheses.
							maxTextLen = System.Math.Max(maxTextLen, all.Length);
							sb.Append(all);
						}
						if (sb.Length > 0)
						{
							classText = sb.ToString();
							// Width is estimated at 6 per character: a 40-character line gives 240
							// and beats the 200 floor, while a 30-character line gives 180 and the
							// floor stays.
							minWidth = System.Math.Max(minWidth, maxTextLen * 6);
						}
					}
				}
				if (!string.IsNullOrEmpty(headerText) || !string.IsNullOrEmpty(classText))
				{
					return ExtScreenTip.GetTableTip(headerText, classText, minWidth);
				}
				return null;
			}
        }

        /// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="account">The account the node corresponds to</param>
		internal AccountNode(Account account)
        {
			// The account must not be null, since its AccountName is read on the next line.
			Account = account;
			AccountName = account.AccountName;

			// A product number is appended in parentheses, so "Main" with "123" becomes "Main
			// (123)"; a null or empty number leaves the name as is.
			string productNumber = SubscriptionService.GetProductNumber(Account);
			if (!string.IsNullOrEmpty(productNumber))
			{
				AccountName = AccountName + " (" + productNumber + ")";
			}
		}
    }
}
