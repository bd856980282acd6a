using System;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace QuateLio
{
	/*
	 * This class implements the communications system and is controlled by BaseCommDevice.
	 * A device type derived from BaseCommDevice will set up all baud rate data and also override
	 * some private routines to customise the communications.
	 */
	public class MDLComm : IDisposable
	{
		/// <summary>
		/// Receives the value returned by the device's DataProgress for the current received
		/// length; some devices pass -1 to mark a reset of the count.
		/// </summary>
		public delegate void DownloadProgressDelegate(int progress);
		public delegate void DownloadCompleteDelegate();

		/// <summary>
		/// Null when construction failed; GetError reports that case, and the other members assume
		/// the port exists.
		/// </summary>
		private SerialPort _CommPort;
		private BaseCommDevice _Device;
		/// <summary>
		/// Grows with each DataReceived event and is replaced by the device's post-processed text
		/// when the download ends.
		/// </summary>
		private String _IncomingData;		// Data from downloader.
		/// <summary>
		/// Counts serial error events since BeginCommunication; when _StopIfError is set, any count
		/// above zero ends the transfer at the next received chunk.
		/// </summary>
		private int _ErrorCount = 0;
		private String _CommError = "";
		private bool _StopIfError = true;
		private int _Ended = 0;

		private IMainForm MainForm;
		private DownloadProgressDelegate _ProgressCallback;
		private DownloadCompleteDelegate _CompleteCallback;

		// Constructor Data.
		public MDLComm(IMainForm mainForm, string port, BaseCommDevice device, bool stopIfError)
		{
			_Device = device;   // Save for future use.
			// We should not display exceptions here.  The calling form should obtain the
			// exception info and disable the "Connect" button on the form because we have
			// no Comm Port to connect to.
			try
			{
				// Line settings come from the device type, so each model's baud rate, parity, byte
				// size and stop bits are fixed before the port is opened.
				_CommPort = new SerialPort(port, device.BaudRate, device.Parity, device.ByteSize, device.StopBits);
                //The following parameters can be changed, but are initialised to the values below.
                //May result in crashes if changed.
                //4096 is a lot of data - have had crashes when this is only 1024.
                _CommPort.ReadBufferSize=8192; //Receive Buffer size,
                _CommPort.WriteBufferSize=1024; //Send Buffer Size, was 256 in MDL for some reason
                // Only applies to blocking reads; the event-driven ReadExisting path below does
                // not wait on it.
                _CommPort.ReadTimeout=5000;  //after 5 seconds of nothing - it has finished
                // With a threshold of 1 the handler runs for every arrival, so end-of-transfer is
                // checked on small chunks rather than after a buffer fills.
                _CommPort.ReceivedBytesThreshold=1; //set so the event is triggered when at least 1 bytes in buffer
				//Open speciality incoming serial data event
				_CommPort.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
				//Open speciality serial error event
				_CommPort.ErrorReceived += new SerialErrorReceivedEventHandler(port_ErrorReceived);
			}
			catch (Exception errorMsg)
			{
				// Left null so GetError returns true and the caller can disable connecting.
				_CommPort = null;					// Comm port does not exist on user's PC!!
				_CommError = errorMsg.Message;
			}
			_StopIfError = stopIfError;
			MainForm = mainForm;
		}

		// This allows the user to call GetError to determine if the Comm port failed to
		// initialise and close all resources.
		public Boolean GetError(out String error)
		{
			error = _CommError;
			// Returns true on failure, the opposite of the usual success flag; error is empty when
			// the port was created.
			return (_CommPort == null);  // Success if object not null pointer.
		}

		public int DataCount
		{
			get 
            { 
                // Throws if read before BeginCommunication has set _IncomingData.
                return _IncomingData.Length; 
            }
		}

		public int ErrorCount
		{
			get 
            { 
                return _ErrorCount; 
            }
		}

		public String ReceivedData
		{
			get 
            { 
                return _IncomingData; 
            }
		}

		//Deactivate serial events and close
		public void DisableCom()
		{
			//if port not created then skip it
			if (_CommPort != null)
			{
				// Runs on a separate thread because this is reached from the DataReceived handler,
				// and closing a SerialPort from inside its own event can deadlock.
				Thread closeComThread = new Thread(new ThreadStart(CloseSerial));
				closeComThread.Start();
			}
		}

		private void CloseSerial()
		{
			try
			{
				_CommPort.Close();
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message);
			}
		}

		private void port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
		{
			// Raised on a serial-port worker thread, so this count is not synchronised with the
			// reads in CheckDataForFinish.
			_ErrorCount++;
			System.Console.WriteLine(e.EventType.ToString());
		}

		private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			if (Thread.VolatileRead(ref _Ended) != 0) return;
			//Perform a literal or other read operation
			String temp = _CommPort.ReadExisting();
			// The whole buffer is kept for progress and post-processing, but only the new chunk is
			// scanned for the end marker.
			_IncomingData += temp;
           
			// SPECIAL!! Custom end of data char.
			if (CheckDataForFinish(temp))
			{
				EndCommunication();
			}
			else
			{
				if (_ProgressCallback != null)
				{
                    // The device converts the total received length into the value shown, for
                    // example subtracting a first-pass length.
                    _ProgressCallback(_Device.DataProgress(_IncomingData.Length));
				}
			}
		}

		public Boolean BeginCommunication(DownloadProgressDelegate progressCallback, DownloadCompleteDelegate finishCallback)
		{
			_ProgressCallback = progressCallback;
			_CompleteCallback = finishCallback;
 			// Reset before Open so errors and data from an earlier download do not carry over.
 			_ErrorCount = 0;
			_IncomingData = "";
			Thread.VolatileWrite(ref _Ended, 0);
			try
			{
				// Throws if the constructor failed and the port is null; only exceptions from Open
				// itself turn into a false return.
				_CommPort.Open();
			}
			catch (Exception)
			{
				return false;
			}
			// Discards anything buffered before the download starts so stale bytes do not reach
			// _IncomingData.
			FlushComm();
			return true;
		}

		private void EndCommunication()
		{
            if (Interlocked.Exchange(ref _Ended, 1) != 0) return;
            DisableCom();
            // Post-processing starts while the port is still being closed on the other thread;
            // a late DataReceived returns without appending once the end has been taken.
            _Device.PostProcess(ref _IncomingData);
            if (_CompleteCallback != null)
			{
				_CompleteCallback();
			}
		}

		/// <summary>
		/// Check the data stream for finish character and if found, close all
		/// communication ports.  Also perform checksums and terminate download if reqd.
		/// </summary>
		/// <param name="data">Data read from the reader.</param>
		/// <returns>True if data croma detected.</returns>
		private Boolean CheckDataForFinish(String data)
		{
			// An error ends the transfer without scanning the chunk, so bytes received after the
			// error are kept but never checked for the end marker.
			if (_StopIfError && (_ErrorCount > 0))
            {
                // Serial port error, stop.
                return true;
            }
            foreach (char ch in data.ToCharArray())
			{
				// Stops at the first end character; later characters in the same chunk are still
				// in _IncomingData but EndOfTran never sees them.
				if (_Device.EndOfTran(ch)) return true;
            }
            return false;
		}

       public static string RemoveControlCharacters(string inString)
       {
          // Null passes through unchanged; an empty string returns empty.
          if (inString == null) return null;

          StringBuilder newString = new StringBuilder();
          foreach (Char c in inString)
          {
             // Removes CR and LF too, since Char.IsControl counts them as control characters.
             if (!Char.IsControl(c)) newString.Append(c);
          }
          return newString.ToString();
       }

		/// <summary>
		/// Take text loaded out of the datastream and strip it of all invalid characters.
		/// </summary>
		public void ProcessString()
		{
			_IncomingData = RemoveControlCharacters(_IncomingData);
		}

		/// <summary>
		/// Write a device command string.
		/// </summary>
		/// <param name="s"></param>
		public void WriteComm(String s)
		{
			_CommPort.Write(s);
		}

		public void FlushComm()
		{
			_CommPort.DiscardInBuffer();
			_CommPort.DiscardOutBuffer();
		}

        public void TestDataInput(BaseCommDevice device)
        {
            // ***TEST TEST TEST.  Input data post process from file.
            _IncomingData = File.ReadAllText(@"C:\Documents and Settings\Developer.DEVPC\Desktop\ReadObj32\netreader.dat");

            // Runs the same post-processing as a live download, using the given device rather than
            // the one held by this instance.
            device.PostProcess(ref _IncomingData);

            // Write the post process result out to a file for testing!
            File.WriteAllText(@"C:\Documents and Settings\Developer.DEVPC\Desktop\ReadObj32\netreaderout.dat", _IncomingData);
        }

        public void Dispose()
        {
            if (_CommPort != null)
            {
                // A new delegate built from the same method compares equal, so this does detach
                // the handler added in the constructor.
                _CommPort.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived);
                _CommPort.ErrorReceived -= new SerialErrorReceivedEventHandler(port_ErrorReceived);
                _CommPort.Dispose();
            }
        }
    }
}
