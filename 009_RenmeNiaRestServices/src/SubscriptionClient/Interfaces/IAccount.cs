/*
 * Internal contract for listing a user's accounts and an account's groups: either all of its
 * groups, or only one user's groups, which takes an auth token.
 */
using RenmeNia.RestServices.SubscriptionClient.Classes;
using System;
using System.Collections.Generic;

namespace RenmeNia.RestServices.SubscriptionClient.Interfaces {
    internal interface IAccount {
        List<Account> GetUserAccounts(Guid userId);
        List<AccountGroup> GetAccountUserGroups(Guid accountId, Guid userId, String authtoken);
        List<AccountGroup> GetAccountGroups(Guid accountId);
    }
}
