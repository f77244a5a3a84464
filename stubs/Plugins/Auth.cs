// Stand-in for Xamarin.Auth (and the namespaces Xamarin.Auth.PCL and Xamarin): Account, an
// AccountStore kept in memory for the life of the process (the real one is the platform key
// store), and WebUtilities.FormEncode for OAuth form posts.

namespace Xamarin.Auth
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// A user name with string properties (tokens, serialised profiles) stored next to it.
    /// </summary>
    public class Account
    {
        public Account()
        {
            Properties = new Dictionary<string, string>();
        }

        public virtual string Username { get; set; }

        public virtual Dictionary<string, string> Properties { get; }
    }

    /// <summary>
    /// Saved accounts per service id. All stores share one process-wide list; accounts are copied
    /// on save and on lookup, as a real key store stores serialised accounts.
    /// </summary>
    public class AccountStore
    {
        private static readonly Dictionary<string, List<Account>> Services = new Dictionary<string, List<Account>>();

        protected AccountStore()
        {
        }

        public static AccountStore Create()
        {
            return new AccountStore();
        }

        public virtual IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (Services)
            {
                List<Account> accounts;
                if (!Services.TryGetValue(serviceId ?? string.Empty, out accounts))
                {
                    return new List<Account>();
                }

                return accounts.Select(Copy).ToList();
            }
        }

        /// <summary>
        /// Saves the account; one saved earlier with the same user name for the service is replaced.
        /// </summary>
        public virtual Task SaveAsync(Account account, string serviceId)
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            lock (Services)
            {
                List<Account> accounts;
                if (!Services.TryGetValue(serviceId ?? string.Empty, out accounts))
                {
                    accounts = new List<Account>();
                    Services.Add(serviceId ?? string.Empty, accounts);
                }

                accounts.RemoveAll(a => a.Username == account.Username);
                accounts.Add(Copy(account));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the account with the same user name from the service, if there is one.
        /// </summary>
        public virtual Task DeleteAsync(Account account, string serviceId)
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            lock (Services)
            {
                List<Account> accounts;
                if (Services.TryGetValue(serviceId ?? string.Empty, out accounts))
                {
                    accounts.RemoveAll(a => a.Username == account.Username);
                }
            }

            return Task.CompletedTask;
        }

        private static Account Copy(Account account)
        {
            var copy = new Account { Username = account.Username };
            foreach (var property in account.Properties)
            {
                copy.Properties.Add(property.Key, property.Value);
            }

            return copy;
        }
    }

    public static class WebUtilities
    {
        /// <summary>
        /// Encodes the pairs as "k=v&amp;k2=v2" in enumeration order. Keys and values are encoded per
        /// RFC 3986: A-Z a-z 0-9 - . _ ~ are kept, every other UTF-8 byte becomes %XX (upper case).
        /// </summary>
        public static string FormEncode(this IDictionary<string, string> inputs)
        {
            if (inputs == null)
            {
                throw new ArgumentNullException(nameof(inputs));
            }

            var result = new StringBuilder();
            foreach (var pair in inputs)
            {
                if (result.Length > 0)
                {
                    result.Append('&');
                }
                AppendEncoded(result, pair.Key);
                result.Append('=');
                AppendEncoded(result, pair.Value);
            }

            return result.ToString();
        }

        private static void AppendEncoded(StringBuilder result, string text)
        {
            if (text == null)
            {
                return;
            }

            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                var c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
                {
                    result.Append(c);
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
        }
    }
}

namespace Xamarin.Auth.PCL
{
    /// <summary>
    /// Placeholder so that "using Xamarin.Auth.PCL;" resolves. Account and WebUtilities must not be
    /// declared here: a caller imports both namespaces, and the names would become ambiguous.
    /// </summary>
    public static class PclNamespacePlaceholder
    {
    }
}
