using System.Collections.Generic;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

namespace JALNETRA.Common.Email
{
    /// <summary>
    /// Sends HTML mail through System.Net.Mail. Host, delivery method and sender come from the
    /// host's &lt;system.net&gt;&lt;mailSettings&gt; section.
    /// </summary>
    public static class Mail
    {
        public static void SendMail(string toMail, string subject, string body)
        {
            SendMail(toMail, subject, body, null);
        }

        /// <param name="toMail">One address or several separated by commas.</param>
        /// <param name="attachments">Files attached to the message; null for none.</param>
        public static void SendMail(string toMail, string subject, string body, IEnumerable<Attachment> attachments)
        {
            var smtpSection = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");

            using (var message = new MailMessage())
            using (var client = new SmtpClient())
            {
                // Mono's SmtpClient reads only host, port and sender from the section, so the
                // delivery method and pickup folder are applied here as well.
                client.DeliveryMethod = smtpSection.DeliveryMethod;
                if (smtpSection.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.PickupDirectoryLocation = smtpSection.SpecifiedPickupDirectory.PickupDirectoryLocation;
                }

                message.From = new MailAddress(smtpSection.From);
                message.To.Add(toMail);
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;

                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        message.Attachments.Add(attachment);
                    }
                }

                client.Send(message);
            }
        }
    }
}
