// Stand-in for jmail (w3 JMail, a COM mail component: Message/MessageClass, POP3), which cannot
// be had here. Only the members the pages call; the work is handed on to MailKit and MimeKit.
// As JMail, Send takes the SMTP server as "host" or "host:port" (port 25 by default); neither
// SMTP nor POP3 uses TLS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace jmail
{
    public class Message
    {
        private readonly List<MailboxAddress> recipients = new List<MailboxAddress>();
        private readonly List<MimePart> parts = new List<MimePart>();

        public Message() { Charset = "utf-8"; Encoding = "Base64"; Attachments = new Attachments(new List<Attachment>()); }

        // 收到的邮件 (POP3.Messages)
        internal Message(MimeMessage m, int size)
        {
            MailboxAddress from = m.From.Mailboxes.FirstOrDefault();
            From = from != null ? from.Address : "";
            FromName = from != null ? from.Name ?? "" : "";
            Subject = m.Subject ?? "";
            Body = m.TextBody ?? m.HtmlBody ?? "";
            Size = size;
            Date = m.Date == DateTimeOffset.MinValue ? DateTime.Now : m.Date.LocalDateTime;
            Attachments = new Attachments(m.BodyParts.OfType<MimePart>()
                .Where(p => p.IsAttachment || p.FileName != null).Select(p => new Attachment(p)).ToList());
        }

        public string Charset { get; set; }
        public string Encoding { get; set; }
        public bool ISOEncodeHeaders { get; set; }
        public byte Priority { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MailServerUserName { get; set; }
        public string MailServerPassWord { get; set; }
        public int Size { get; private set; }
        public DateTime Date { get; private set; }
        public Attachments Attachments { get; private set; }

        /// <summary>
        /// The pgpKey argument is ignored, so nothing is encrypted for the recipient, unlike JMail,
        /// which takes it as the recipient's PGP key.
        /// </summary>
        public void AddRecipient(string emailAddress, string recipientName, string pgpKey)
        {
            recipients.Add(new MailboxAddress(recipientName ?? "", emailAddress));
        }

        public string AddAttachment(string fileName, bool isInline, string contentType)
        {
            string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            MimePart part = new MimePart(string.IsNullOrEmpty(contentType) ? MimeTypes.GetMimeType(name) : contentType)
            {
                Content = new MimeContent(new MemoryStream(File.ReadAllBytes(fileName))),
                ContentDisposition = new ContentDisposition(isInline ? ContentDisposition.Inline : ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = name
            };
            parts.Add(part);
            // ContentId is never set, so this stub always returns "", unlike JMail, which returns
            // an ID for referring to the attached file.
            return part.ContentId ?? "";
        }

        /// <summary>
        /// enque is ignored, and the message always goes out over SMTP at once, unlike JMail, which
        /// with enque true queues it for later delivery.
        /// </summary>
        public bool Send(string mailServer, bool enque)
        {
            System.Text.Encoding cs = System.Text.Encoding.GetEncoding(Charset);
            MimeMessage m = new MimeMessage();
            m.From.Add(new MailboxAddress(cs, FromName ?? "", From));
            m.To.AddRange(recipients);
            m.Headers.Replace(HeaderId.Subject, cs, Subject ?? "");
            if (Priority > 0)
                m.Headers.Replace("X-Priority", Priority.ToString());
            TextPart text = new TextPart("plain");
            text.SetText(cs, Body ?? "");
            ContentEncoding ce;
            if (Enum.TryParse(Encoding, true, out ce))
                text.ContentTransferEncoding = ce;
            if (parts.Count == 0)
            {
                m.Body = text;
            }
            else
            {
                Multipart mixed = new Multipart("mixed");
                mixed.Add(text);
                foreach (MimePart p in parts)
                    mixed.Add(p);
                m.Body = mixed;
            }

            string host = mailServer;
            int port = 25;
            int colon = mailServer.LastIndexOf(':');
            if (colon > 0)
            {
                host = mailServer.Substring(0, colon);
                port = int.Parse(mailServer.Substring(colon + 1));
            }
            using (SmtpClient client = new SmtpClient())
            {
                client.Connect(host, port, SecureSocketOptions.None);
                if (!string.IsNullOrEmpty(MailServerUserName) && client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                    client.Authenticate(MailServerUserName, MailServerPassWord ?? "");
                client.Send(m);
                client.Disconnect(true);
            }
            return true;
        }
    }

    public class MessageClass : Message
    {
    }

    public class Attachment
    {
        private readonly byte[] data;

        internal Attachment(MimePart part)
        {
            Name = part.FileName ?? "";
            MemoryStream ms = new MemoryStream();
            part.Content.DecodeTo(ms);
            data = ms.ToArray();
        }

        public string Name { get; private set; }
        public int Size { get { return data.Length; } }

        public void SaveToFile(string fileName)
        {
            File.WriteAllBytes(fileName, data);
        }
    }

    public class Attachments
    {
        private readonly List<Attachment> list;

        internal Attachments(List<Attachment> list) { this.list = list; }

        public int Count { get { return list.Count; } }
        public Attachment this[int index] { get { return list[index]; } }
    }

    public class Messages
    {
        private readonly Pop3Client client;

        internal Messages(Pop3Client client) { this.client = client; }

        // 序号从 1 开始, 同 POP3 的邮件序号
        public Message this[int index]
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                using (Stream s = client.GetStream(index - 1))
                    s.CopyTo(ms);
                ms.Position = 0;
                return new Message(MimeMessage.Load(ms), (int)ms.Length);
            }
        }
    }

    public class POP3
    {
        private readonly Pop3Client client = new Pop3Client();

        public POP3() { Messages = new Messages(client); }

        public Messages Messages { get; private set; }
        public int Count { get { return client.Count; } }

        public void Connect(string username, string password, string server, int port)
        {
            client.Connect(server, port, SecureSocketOptions.None);
            client.Authenticate(username, password);
        }

        public string GetMessageUID(int index) { return client.GetMessageUid(index - 1); }
        public void DeleteSingleMessage(int index) { client.DeleteMessage(index - 1); }
        public void Disconnect() { client.Disconnect(true); }
    }
}
