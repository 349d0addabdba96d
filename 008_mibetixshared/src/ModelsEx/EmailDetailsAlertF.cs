/*
 * Holds an alert email's subject, body, user address and one raw string of office addresses, and
 * derives address lists from that string each time they are read. OfficeEmailsList removes spaces,
 * splits on semicolons and keeps only entries the pattern accepts. OfficeEmailsCc and
 * OfficeEmailsCcList both build on that list and leave out its first entry.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace mibetix.shared.ModelsEx
{
	public class EmailDetailsAlertF
	{
		public string Subject { get; set; }
		public string Body { get; set; }
		public string UserEmail { get; set; }
		public string OfficeEmails { get; set; }

		public List<string> OfficeEmailsList
		{
			get
			{
				var emailRegex = new Regex(
					@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$",
					RegexOptions.IgnoreCase);

				var emails = new List<string>();

				if (string.IsNullOrEmpty(OfficeEmails))
				{
					OfficeEmails = string.Empty;
				}

				var emailStr = OfficeEmails.Replace(" ", string.Empty);

				if (!string.IsNullOrEmpty(emailStr))
				{
					if (emailStr.IndexOf(';') == -1)
					{
						emails.Add(emailStr);
					}
					else
					{
						emails.AddRange(emailStr.Split(';'));
					}

					return emails.Where(email => emailRegex.IsMatch(email)).ToList();
				}

				return emails;
			}
		}

		public string OfficeEmailsCc
		{
			get
			{
				if (OfficeEmailsList.Count > 1)
				{
					var builder = new StringBuilder();

					for(var i = 1; i < OfficeEmailsList.Count; i++)
					{
						builder.Append(OfficeEmailsList[i] + ";");
					}

					var stringOfEmail = builder.ToString();

					if ((!string.IsNullOrEmpty(stringOfEmail)) && stringOfEmail.LastIndexOf(';') != -1)
					{
						return stringOfEmail.Remove(stringOfEmail.LastIndexOf(';'));
					}
				}
				
				return string.Empty;


			}
		}

		public List<string> OfficeEmailsCcList
		{
			get
			{
				var list = new List<string>();
				if (OfficeEmailsList != null && OfficeEmailsList.Count > 1)
				{
					list.AddRange(OfficeEmailsList);
					list.Remove(OfficeEmailsList.First());
				}
				return list;
			}
		}
	}
}
