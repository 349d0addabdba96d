/*
 * Builds MailMessage objects with subject, body, HTML flag and a priority code. Both overloads
 * share the same priority and HTML handling and differ in where the sender address comes from.
 */
using System.Net.Mail;
using mibetix.Global;

namespace mibetix.shared.Extensions.Mail;
public class SendMail
{
	public static string smtpUserName = "support@";
	public static string smtpPassword = "<SMTP_PASSWORD>";

	public static MailMessage CreateMessage(string to, string subject, string body, bool asHtml, int priority)
	{
		// The sender is "support@" joined with the Domain of a new GlobalVariable instance.
		var GlobalVariable = new GlobalVariable();
		MailMessage message = new(
				new MailAddress("support@" + GlobalVariable.Domain),
				new MailAddress(to));

		message.Subject = subject;
		message.Body = body;

		// Priority codes: 0 is High, 1 is Normal, and any other value, negative ones included, is
		// Low.
		switch (priority)
		{
			case 0: message.Priority = MailPriority.High; break;
			case 1: message.Priority = MailPriority.Normal; break;
			default: message.Priority = MailPriority.Low; break;
		}

		if (asHtml)
		{ message.IsBodyHtml = true; }
		else
		{ message.IsBodyHtml = false; }

		return message;
	}

	public static MailMessage CreateMessage(string to, string subject, string body, bool asHtml, int priority, string smtpServer, int port, bool useSSL, string username, string password)
	{
		// Here the username argument becomes the sender address, so it must be a valid email
		// address or MailAddress throws.
		MailMessage message = new(
				new MailAddress(username),
				new MailAddress(to));

		message.Subject = subject;
		message.Body = body;

		switch (priority)
		{
			case 0: message.Priority = MailPriority.High; break;
			case 1: message.Priority = MailPriority.Normal; break;
			default: message.Priority = MailPriority.Low; break;
		}

		if (asHtml)
		{ message.IsBodyHtml = true; }
		else
		{ message.IsBodyHtml = false; }

		return message;
	}
}
