/*
 * Builds a MailMessage from addresses, subject and body and sends it through a default SmtpClient,
 * or, in mock mode, builds it without sending. SendTemplatedMessage reads a template file,
 * replaces each /name/ token with a value stored by AddParameter, and passes the result to
 * SendMessage. Parameters must be added before the templated send. Send failures are caught and
 * recorded in LastError rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace Calnoza.Utils
{
    public class Emailer
	{	
        private SmtpClient _smtp = null;
		private System.Collections.Hashtable _Params = null;		
		private string _LastError = null;
		private MailMessage _Message = null;
		/// <summary>
		/// When true, SendMessage builds the message but skips the SMTP send and still returns
		/// true.
		/// </summary>
		private bool _Mock = false;

		public string LastError
		{
			get { return _LastError; }
		}

		public MailMessage Message
		{
			get { return _Message; }
		}

		public Emailer()
		{
            _smtp = new SmtpClient();
			_Params = new System.Collections.Hashtable();
			_Mock = false;
		}

		public Emailer(bool mock)
		{
            _smtp = new SmtpClient();
			_Params = new System.Collections.Hashtable();
			_Mock = mock;
		}

		public void ClearParamenters()
		{
			_Params.Clear();
		}

		public void AddParameter(string aName, string aValue)
		{
			// Names are lowercased here and token names are lowercased in the template parser, so
			// /Name/ and /NAME/ both match. Hashtable.Add throws on a repeated name, so call
			// ClearParamenters before adding a name again.
			_Params.Add(aName.ToLower(), aValue);
		}

		public void AddParameter(string aName, string[] aValue)
		{
			_Params.Add(aName.ToLower(), aValue);
		}

		public static string[] MakeAddressList(params string[] args)
		{
			return args;
		}

		public static string[] MakeAddressList(string semiColonString)
		{
			// Empty entries are kept, so "a@x;;b@x" gives three items. SendMessage skips the empty
			// one.
			return semiColonString.Split(';');
		}

        public bool SendMessage(string fromAddress, string[] toAddress, string[] bccAddress, string subject, string message)
        {
            return SendMessage(fromAddress, toAddress, bccAddress, subject, message, null);
        }

		public bool SendMessage(string fromAddress, string[] toAddress, string[] bccAddress, string subject, string message, IList<Attachment> attachments)
		{
			// The message is replaced on every call, so Message always shows the latest attempt.
			_Message = new MailMessage();

            // A malformed from or to address throws here, outside the try block, so it propagates
            // instead of setting LastError.
            _Message.From = new MailAddress(fromAddress);					
            _Message.Subject = subject;
            _Message.Body = message;

            if (attachments != null)
            {
                foreach (Attachment attachment in attachments)
                {
                    _Message.Attachments.Add(attachment);
                }
            }

            foreach (string to in toAddress)
            {
                if (to != "")
                {
                    _Message.To.Add(to);
                }
            }

            foreach (string bcc in bccAddress)
            {
                if (bcc != "")
                {
                    _Message.Bcc.Add(bcc);
                }
            }

            try
            {
                if (!_Mock)
                {
                    _smtp.Send(_Message);
                }
                // In mock mode this reports success without contacting any server.
                return true;
            }
            catch (Exception ex)
            {
                // LastError is only set on failure and is never cleared by a later success.
                _LastError = ex.GetType().ToString() + " " + ex.Message + " " + ex.StackTrace;
                return false;
            }
        }

        public bool SendTemplatedMessage(string fromAddress, string[] toAddress, string[] bccAddress, string subject, string templateFile)
        {
            return SendTemplatedMessage(fromAddress, toAddress, bccAddress, subject, templateFile, null);
        }

		public bool SendTemplatedMessage(string fromAddress, string[] toAddress, string[] bccAddress, string subject, string templateFile, IList<Attachment> attachments) 
		{
			StringBuilder MessageToSend = new StringBuilder();
			StringBuilder param = new StringBuilder();
			using (StreamReader templateFileReader = new StreamReader(templateFile))
			{
                string line;
				// Each line is parsed on its own. A '/' opens or closes a token, so "Hi /Name/!"
				// with name "Bob" gives "Hi Bob!". A token still open at the end of a line is
				// dropped.
				while ((line = templateFileReader.ReadLine()) != null)
				{
                    int i = 0;
                    param.Length = 0;
					bool bParam = false;
					bool bEscaped = false;
					for (; i < line.Length; i++) 
					{
						// The pair "\/" moves i onto the slash and marks it as escaped, so it is
						// written as a literal '/'.
						if (line[i] == '\\' && i < line.Length - 1 && line[i+1] == '/') 
						{
							bEscaped = true;
							i++;                                
						}
						else
						{
							bEscaped = false;
						}

						if (line[i] == '/' && bEscaped == false) 
						{
							if (!bParam) 
							{
								bParam = true;
								param.Length = 0;
							} 
							else 
							{
								bParam = false;
								string paramCode = param.ToString().Trim().ToLower();
								if (paramCode != "") 
								{
									// An unknown name writes nothing. Each string in a string[]
									// value is followed by a newline.
									if (_Params[paramCode] != null)
										if (_Params[paramCode] is string)
											MessageToSend.Append((string)_Params[paramCode]);
										else if (_Params[paramCode] is string[])
											foreach (string s in _Params[paramCode] as string[])
											{
												MessageToSend.Append(s);
												MessageToSend.Append(Environment.NewLine);
											}
										else
											MessageToSend.Append(_Params[paramCode].ToString());
								} 
								else 
								{
									// An empty token "//" writes a single '/'.
									MessageToSend.Append(line[i]);
								}
							}						
						} 
						else 
						{
							if (bParam) 
							{
								param.Append(line[i]);
							} 
							else 
							{
								MessageToSend.Append(line[i]);
							}
						}
					}
                    MessageToSend.Append(Environment.NewLine);
				}
			}
            return SendMessage(fromAddress, toAddress, bccAddress, subject, MessageToSend.ToString(), attachments);
		}      
    }
}
