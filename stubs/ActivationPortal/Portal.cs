// Stand-in for the activation portal: the web server (an index.php) whose accounts
// X3ActivationLibrary's Portal.Client manages, which is not to be had here. It answers POSTs to
// /index.php on 127.0.0.1 with "OK" or "FAIL", then ':'-separated values, for each action the client
// sends, and keeps the accounts in memory, starting with one super administrator.
// Usage: ActivationPortal <port> <super administrator name> <password>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace ActivationPortal
{
	public class Portal
	{
		private class Account
		{
			public string User;
			public string Password;
			public bool IsSuperAdmin;
		}

		private HttpListener mListener = new HttpListener();
		private List<Account> mAccounts = new List<Account>();
		private string mName = "Activation Portal";

		/// <summary>Starts listening at once, with the one super administrator.</summary>
		public Portal(int Port, string User, string Password)
		{
			mAccounts.Add(new Account { User = User, Password = Md5(Password), IsSuperAdmin = true });
			mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			mListener.Start();
		}

		public static void Main(string[] Args)
		{
			if (Args.Length != 3)
			{
				Console.Error.WriteLine("Usage: ActivationPortal <port> <super administrator name> <password>");
				Environment.Exit(1);
			}
			Portal Server = new Portal(int.Parse(Args[0]), Args[1], Args[2]);
			Console.WriteLine("Activation portal stand-in at http://127.0.0.1:" + Args[0] + "/index.php");
			Server.Serve();
		}

		/// <summary>Answers requests, one at a time, until the process ends.</summary>
		public void Serve()
		{
			while (true)
			{
				HttpListenerContext Context = mListener.GetContext();
				if (Context.Request.HttpMethod != "POST" || Context.Request.Url.AbsolutePath != "/index.php")
				{
					Context.Response.StatusCode = 404;
					Context.Response.Close();
					continue;
				}
				string Body;
				using (StreamReader Reader = new StreamReader(Context.Request.InputStream))
					Body = Reader.ReadToEnd();
				byte[] Reply = Encoding.ASCII.GetBytes(Answer(ParseForm(Body)));
				Context.Response.ContentType = "text/plain";
				Context.Response.Close(Reply, false);
			}
		}

		private static NameValueCollection ParseForm(string Body)
		{
			NameValueCollection Form = new NameValueCollection();
			foreach (string Pair in Body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int Equal = Pair.IndexOf('=');
				string Name = Equal < 0 ? Pair : Pair.Substring(0, Equal);
				string Value = Equal < 0 ? "" : Pair.Substring(Equal + 1);
				Form[WebUtility.UrlDecode(Name)] = WebUtility.UrlDecode(Value);
			}
			return Form;
		}

		private string Answer(NameValueCollection Form)
		{
			string Action = Form["action"];
			if (Action == "isactivationportal")
				return "OK";
			if (Action == "version")
				return "OK:1.00";
			if (Action == "getportalname")
				return "OK:" + mName;

			// Every other action names its caller, with the MD5 text of the password.
			Account Caller = Find(Form["user"]);
			if (Caller == null || Caller.Password != Form["password"])
				return "FAIL:Wrong user name or password.";
			if (Action == "verifyaccount")
				return Caller.IsSuperAdmin ? "OK:SUPERADMIN" : "OK:ADMIN";
			if (Action == "listaccounts")
			{
				StringBuilder List = new StringBuilder("OK");
				foreach (Account A in mAccounts)
					List.Append(':').Append(A.User).Append(':').Append(A.IsSuperAdmin ? "1" : "0");
				return List.ToString();
			}
			if (Action == "modifypassword")
			{
				Caller.Password = Md5(Form["newpassword"] ?? "");
				return "OK";
			}

			if (!Caller.IsSuperAdmin)
				return "FAIL:Only a super administrator may do this.";
			if (Action == "setportalname")
			{
				if (string.IsNullOrEmpty(Form["newportalname"]) || Form["newportalname"].Contains(":"))
					return "FAIL:Invalid portal name.";
				mName = Form["newportalname"];
				return "OK";
			}
			if (Action == "newaccount")
			{
				string User = Form["newuser"];
				if (string.IsNullOrEmpty(User) || User.Contains(":"))
					return "FAIL:Invalid user name.";
				if (Find(User) != null)
					return "FAIL:The user name is taken.";
				mAccounts.Add(new Account { User = User, Password = Md5(Form["newpassword"] ?? ""), IsSuperAdmin = Form["issuperadmin"] == "1" });
				return "OK";
			}
			if (Action == "deleteaccount" || Action == "modifysuperadmin")
			{
				Account Target = Find(Form["modifyuser"]);
				if (Target == null)
					return "FAIL:No such account.";
				if (Action == "deleteaccount")
					mAccounts.Remove(Target);
				else
					Target.IsSuperAdmin = Form["issuperadmin"] == "1";
				return "OK";
			}
			return "FAIL:Unknown action.";
		}

		/// <summary>User names match ignoring case, as the client's accounts compare.</summary>
		private Account Find(string User)
		{
			return mAccounts.Find(A => User != null && string.Equals(A.User, User, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The lower-case hex MD5 of the UTF-8 text, as the client hashes passwords.</summary>
		private static string Md5(string Text)
		{
			StringBuilder Hex = new StringBuilder();
			using (MD5 Hash = MD5.Create())
				foreach (byte B in Hash.ComputeHash(Encoding.UTF8.GetBytes(Text)))
					Hex.Append(B.ToString("x2"));
			return Hex.ToString();
		}
	}
}
