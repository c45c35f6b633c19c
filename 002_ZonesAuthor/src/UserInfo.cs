/*
 * Keeps the user's web-service session and account in a single shared instance that is created on
 * first access. Login opens a session with the license key and credentials; on an "Active" status
 * it stores the session token and then loads the account, otherwise it resets the key to
 * Guid.Empty. IsLoggedIn asks the service about the stored session on every read, and Logout
 * closes that session. Each call builds its own AWService proxy.
 */
using System;
using ZonesAuthor.awservice;
namespace ZonesAuthor
{
	/// <summary>
	/// Summary description for UserInfo.
	/// </summary>
	internal class UserInfo
	{
		private static readonly string LicenseKey="YOUR-LICENSE-KEY";

		/// <summary>
		/// Written by the IsLoggedIn setter and the constructor, but the getter does not read it.
		/// </summary>
		private bool isLoggedIn = false;
		private Guid sessionKey;	
		private Account account;

		public bool IsLoggedIn
		{
			get
			{
				// Each read makes a service call and does not use the cached flag.
				return this.GetLoggedIn();
			}
			set{isLoggedIn=value;}
		}

		private bool GetLoggedIn()
		{
			bool ret = false;

			ZonesAuthor.awservice.AWService awservice = new ZonesAuthor.awservice.AWService();
			// Pings the session key of the shared Instance, not of this object.
			ret = awservice.PingSession(UserInfo.Instance.sessionKey.ToString());

			return ret;
		}

		public Guid SessionKey
		{
			get{return sessionKey;}
			set{sessionKey = value;}
		}
	
		public ZonesAuthor.awservice.Account Account
		{
			get{return account;}
			set{account=value;}
		}

		private UserInfo()
		{
			this.isLoggedIn = false;
			// Starts with an empty Account so Account is non-null before any login.
			this.account = new ZonesAuthor.awservice.Account();
		}


		#region Singleton implementation
		private static UserInfo instance = null;
		public static UserInfo Instance
		{
			get
			{
				// Created lazily on the first read of Instance.
				if(instance==null) 
				{
					instance=new UserInfo();
				}
				return instance;
			}
		}
		#endregion

		public bool Login(UserInfo userinfo, string username, string password)
		{
			bool ret = false;

			ZonesAuthor.awservice.AWService awservice = new ZonesAuthor.awservice.AWService();
			ZonesAuthor.awservice.APISession session = awservice.OpenSession(UserInfo.LicenseKey, username, password);

			if(session == null)
			{
				ret = false;
				userinfo.SessionKey = Guid.Empty;
				this.IsLoggedIn = false;
				return ret;
			}

			// An exact, case-sensitive string match; any other status counts as a failed login.
			if(session.Status == "Active")
			{
				ret = true;
				userinfo.sessionKey = session.SessionToken;
				this.IsLoggedIn = true;
				// Runs after the token is stored, because GetAccountInfo checks IsLoggedIn and
				// sends this session key.
				this.GetAccountInfo(userinfo);
			}
			else //Could be locked, invalid or expired
			{
				ret = false;
				userinfo.SessionKey = Guid.Empty;
				this.IsLoggedIn = false;
			}

			return ret;
		}

		private void GetAccountInfo(UserInfo userinfo)
		{
			if(!userinfo.IsLoggedIn)
				return;

			ZonesAuthor.awservice.AWService awservice = new ZonesAuthor.awservice.AWService();
			userinfo.account = awservice.GetAccount(userinfo.sessionKey.ToString());
			// Falls back to an empty Account so callers never get null here.
			if(userinfo.account == null)
				userinfo.account = new ZonesAuthor.awservice.Account();

		}

		public void Logout(UserInfo userinfo)
		{
		
			ZonesAuthor.awservice.AWService awservice = new ZonesAuthor.awservice.AWService();		
			awservice.CloseSession (LicenseKey, userinfo.sessionKey.ToString());
		}

	}
}
