/*
 * Starts a portal server on a free loopback port in a background thread and drives it through
 * separate Client instances. One test checks a failed and a successful login, adding an account, a
 * non-super-admin being refused a delete, a password change, granting super admin and deleting an
 * account.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using X3ActivationLibrary.Portal;
using Xunit;

namespace X3ActivationLibrary.Tests
{
	public class PortalTests
	{
		[Fact]
		public void AccountsAreListedAddedChangedAndDeleted()
		{
			// Binding to port 0 lets the system pick a free port, and stopping the listener frees
			// it for the portal.
			TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
			Free.Start();
			int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
			Free.Stop();
			ActivationPortal.Portal Server = new ActivationPortal.Portal(Port, "admin", "secret");
			new Thread(Server.Serve) { IsBackground = true }.Start();
			string Address = "127.0.0.1:" + Port;

			Client Admin = new Client();
			Assert.False(Admin.Login("admin", "wrong", Address));
			Assert.Equal("Wrong user name or password.", Admin.FailInfo);
			// Login takes both a bare host and port and a full URL, and WebAddress keeps the full
			// URL as given.
			Assert.True(Admin.Login("admin", "secret", "http://" + Address + "/index.php"));
			Assert.True(Admin.Account.IsSuperAdmin);
			Assert.Equal("http://" + Address + "/index.php", Admin.WebAddress);
			// A trailing "*" marks super admins so one sequence checks both names and flags.
			Assert.Equal(new[] { "admin*" }, Admin.AccountList.Select(A => A.User + (A.IsSuperAdmin ? "*" : "")));

			Assert.True(Admin.AccountNew("alice", "first", false));
			Assert.Equal(new[] { "admin*", "alice" }, Admin.AccountList.Select(A => A.User + (A.IsSuperAdmin ? "*" : "")));
			Client Alice = new Client();
			Assert.True(Alice.Login("alice", "first", Address));
			Assert.False(Alice.Account.IsSuperAdmin);
			Assert.False(Alice.AccountDelete("admin"));
			Assert.True(Alice.ChangePassword("second"));
			Assert.True(Alice.RefreshAccountList());
			// After the change, a fresh login with the old password fails.
			Assert.False(new Client().Login("alice", "first", Address));

			Assert.True(Admin.AccountModifySuperAdmin("alice", true));
			Assert.Equal(new[] { "admin*", "alice*" }, Admin.AccountList.Select(A => A.User + (A.IsSuperAdmin ? "*" : "")));
			Assert.True(Admin.AccountDelete("alice"));
			Assert.Equal(new[] { "admin*" }, Admin.AccountList.Select(A => A.User + (A.IsSuperAdmin ? "*" : "")));
			// Once alice's account is deleted, her existing session can no longer refresh the
			// list.
			Assert.False(Alice.RefreshAccountList());
		}
	}
}
