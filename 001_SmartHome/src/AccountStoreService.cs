using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SmartHome.Services.Helper;
using Xamarin.Auth;

namespace SmartHome
{
    /// <summary>
    /// Keeps at most one account per service id in the Xamarin.Auth account store: saving an
    /// account replaces any account saved earlier for that service id. The tasks never resume on
    /// the caller's context, so callers may block on their Result.
    /// </summary>
    public class AccountStoreService : IAccountStoreService
    {
        /// <summary>
        /// The account store is shared by the whole process, so the replace in SaveAsync is
        /// serialized across all instances.
        /// </summary>
        private static readonly AsyncLock StoreLock = new AsyncLock();

        private readonly AccountStore _accountStore = AccountStore.Create();

        public async Task<bool> SaveAsync(Account account, string serviceid)
        {
            if (account == null)
            {
                return false;
            }

            using (await StoreLock.LockAsync().ConfigureAwait(false))
            {
                try
                {
                    foreach (var existingAccount in FindAccounts(serviceid).ToList())
                    {
                        await _accountStore.DeleteAsync(existingAccount, serviceid).ConfigureAwait(false);
                    }

                    await _accountStore.SaveAsync(account, serviceid).ConfigureAwait(false);
                    return true;
                }
                catch (Exception)
                {
                    // The platform key stores throw their own exception types; a failed save is
                    // reported through the result.
                    return false;
                }
            }
        }

        public async Task<bool> DeleteAsync(Account account, string serviceid)
        {
            if (account == null)
            {
                return false;
            }

            using (await StoreLock.LockAsync().ConfigureAwait(false))
            {
                try
                {
                    await _accountStore.DeleteAsync(account, serviceid).ConfigureAwait(false);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public Account FindAccount(string username, string serviceid)
        {
            return FindAccounts(serviceid).FirstOrDefault(account => account.Username == username);
        }

        public IEnumerable<Account> FindAccounts(string serviceid)
        {
            return _accountStore.FindAccountsForService(serviceid) ?? Enumerable.Empty<Account>();
        }
    }
}
