/*
 * Declares async save and delete of Xamarin.Auth Account records per service id, plus synchronous
 * lookups by user name or by service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace SmartHome
{
	public interface IAccountStoreService
	{
		Task<bool> SaveAsync(Account account, string serviceid);
		Task<bool> DeleteAsync(Account account, string serviceid);
		Account FindAccount (string username, string serviceid);
		IEnumerable<Account> FindAccounts (string serviceid);
	}
}
