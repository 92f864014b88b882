using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.Nls;
using RenmeNia.RestServices.SubscriptionClient;
using RenmeNia.RestServices.SubscriptionClient.Classes;

namespace RenmeNia.ApplicationFramework.Services
{
    /// <summary>
    /// The subscription licence check: the user logs in to the subscription service and works
    /// with an account whose licence pool holds an active, unexpired licence.
    /// </summary>
    internal sealed class SubscriptionService : Service
    {
        private static SubscriptionService _instance;
        private readonly SubscriptionServiceClient _client = new SubscriptionServiceClient();

        internal static SubscriptionService Instance => _instance ?? (_instance = new SubscriptionService());

        /// <summary> the account chosen at the last successful login </summary>
        internal Account Account { get; private set; }

        internal override bool CheckRegistration(Action turnOffSplash)
        {
            turnOffSplash?.Invoke();
            return new RegistrationDialog(this).DialogResult == true;
        }

        /// <summary>
        /// Logs in and picks the account (asking when there are several); an empty text means
        /// success, else the text tells why the login is refused.
        /// </summary>
        internal override string CheckLogin(string user, string pwd, out string infoText)
        {
            infoText = null;
            try
            {
                OAuth2Token token = _client.Login(user, pwd);
                if (token == null)
                    return NlsDlg.UserNameOrPasswordWrong;
                Guid userId = OAuth2Helper.GetOAuth2TokenInfo(token.AccessToken).UserId;
                List<Account> accounts = _client.GetAllAccounts(token.AccessToken, userId)?.ToList() ?? new List<Account>();
                Account account = accounts.Count <= 1 ? accounts.FirstOrDefault() : new AccountSelectDialog(accounts, Account).SelectedAccount;
                if (account == null || !IsValidInnovatorAccount(account))
                    return IsInnovatorAccount(account) ? NlsWin.SubscriptionLicenseExpired : NlsWin.SubscriptionNoLicense;
                Account = account;
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary> the change-password address of the user's domain (null when there is none) </summary>
        internal string UpdateChangePasswordUrl(string user)
        {
            return _client.UpdateDomainInfo(user);
        }

        internal static bool IsInnovatorAccount(Account account)
        {
            return account?.LicensePool != null && account.LicensePool.Count > 0;
        }

        internal static bool IsValidInnovatorAccount(Account account)
        {
            return IsInnovatorAccount(account)
                && account.LicensePool.Any(p => p.License != null && p.License.IsActive && p.ValidUntil >= DateTime.Now);
        }

        internal static string GetProductNumber(Account account)
        {
            return account?.LicensePool?.Select(p => p.ProductNumber).FirstOrDefault(n => !string.IsNullOrEmpty(n));
        }
    }
}
