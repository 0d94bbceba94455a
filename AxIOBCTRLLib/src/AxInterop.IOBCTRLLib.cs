/*
 * Hosts a COM ActiveX control inside Windows Forms and exposes its methods and events as ordinary
 * .NET members, with warning 1591 for missing XML comments turned off for the file. AxHost creates
 * the control from the class id handed to the base constructor, then calls AttachInterfaces, which
 * stores the control's typed interface in ocx, and CreateSink, which registers an event
 * multicaster with the control's event interface through a connection-point cookie. Every public
 * method checks ocx and forwards its arguments and result unchanged. Each RaiseOn method fires one
 * .NET event; most carry an argument object from the classes at the end of the file, while ComOpen
 * and ComClosed carry plain EventArgs.
 */
#pragma warning disable 1591

namespace AxIOBCTRLLib {
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Security.Permissions;

    
    /// <summary>
    /// DefaultEvent makes Keyboard the event the Windows Forms designer wires up when the control
    /// is double-clicked. The Clsid attribute holds the same class id string the constructor passes
    /// to AxHost, so the two must be changed together.
    /// </summary>
    [DefaultEvent("Keyboard")]
    [DesignTimeVisibleAttribute(true)]
    [AxHost.ClsidAttribute("{26d6faa0-34e3-4623-8386-4c286e7e1b4d}")]
    public class AxIOBCtrl : System.Windows.Forms.AxHost
    {

		#region 이벤트 정의
		
		/// <summary>
		/// Typed interface of the live control, set only in AttachInterfaces. It is null until
		/// then, and while it is null every forwarding method below throws
		/// InvalidActiveXStateException instead of calling through.
		/// </summary>
		private IOBCTRLLib._DIOBCtrl ocx = null;
		/// <summary>
		/// Object registered with the control for its events; CreateSink builds it with this
		/// control as its argument.
		/// </summary>
		private AxIOBCtrlEventMulticaster eventMulticaster;
		/// <summary>
		/// Connection-point registration made in CreateSink and released through Disconnect in
		/// DetachSink.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Each event field starts as null and stays null until a handler is added, which is why
		/// every RaiseOn method tests for null before invoking.
		/// </summary>
		public event _DIOBCtrlEvents_KeyboardEventHandler Keyboard = null;

		public event _DIOBCtrlEvents_ReaderEventHandler Reader = null;

		public event _DIOBCtrlEvents_EditEventHandler Edit = null;

		public event System.EventHandler ComOpen = null;

		public event System.EventHandler ComClosed = null;

		public event _DIOBCtrlEvents_BoardClosedEventHandler BoardClosed = null;

		public event _DIOBCtrlEvents_BoardOpenEventHandler BoardOpen = null;

		public event _DIOBCtrlEvents_BioEventHandler Bio = null;

		public event _DIOBCtrlEvents_BioNewEventHandler BioNew = null;

		public event _DIOBCtrlEvents_BioVerifyEventHandler BioVerify = null;
		#endregion
		
		/// <summary>
		/// Passes the class id to AxHost, which uses it to create the COM object. The about-box
		/// delegate lets AxHost route its About request to AboutBox below, so that request also
		/// needs ocx to be set.
		/// </summary>
		public AxIOBCtrl() : 
				base("26d6faa0-34e3-4623-8386-4c286e7e1b4d")
		{
			SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
		}
		
		#region OCX의 메소드를 구현.

		public virtual void CloseCom()
		{	
			// This guard is repeated in every method here. It tests only the interface cached by
			// AttachInterfaces, and the exception names the member and marks the failed access as
			// a method call.
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CloseCom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.CloseCom();
		}

		public virtual void Beep(string szIPAddress, short nType)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Beep", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Beep(szIPAddress, nType);
		}

		public virtual short GetState(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The short result comes straight from the control and is returned without
			// interpretation or range checks.
			return ocx.GetState(szIPAddress);
		}

		public virtual bool Switch(string szIPAddress, short nType, bool bOnOff)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Switch", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.Switch(szIPAddress, nType, bOnOff);
		}

		public virtual bool StartEdit(string szIPAddress, short nX, short nY, short nLength, short nMaxChar, short nConfig)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartEdit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Position, length and configuration values are shorts passed as given. The wrapper
			// does no bounds checking, so any limits are enforced by the control alone.
			return ocx.StartEdit(szIPAddress, nX, nY, nLength, nMaxChar, nConfig);
		}

		public virtual void ClearScreen(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearScreen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ClearScreen(szIPAddress);
		}

		public virtual short RefreshScreen(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RefreshScreen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.RefreshScreen(szIPAddress);
		}

		public virtual bool WriteText(string szIPAddress, string szText, short nX, short nY, bool bBlink, bool bReverse)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WriteText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.WriteText(szIPAddress, szText, nX, nY, bBlink, bReverse);
		}

		/// <summary>
		/// The short result is the control's own value and this wrapper gives it no meaning. This
		/// method does not fire ComOpen itself; that event is fired only through RaiseOnComOpen.
		/// </summary>
		public virtual short OpenCom(string szIPAddress, short nPort)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenCom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.OpenCom(szIPAddress, nPort);
		}

		public virtual bool Setup(string szIPAddress, bool bKeyboard, bool bReader, bool bCleanEdit, short nGraphMode)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Setup", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.Setup(szIPAddress, bKeyboard, bReader, bCleanEdit, nGraphMode);
		}

		public virtual short ReadIO(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadIO", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.ReadIO(szIPAddress);
		}

		public virtual void CloseBoard(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CloseBoard", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.CloseBoard(szIPAddress);
		}

		/// <summary>
		/// vTemplate is typed object, so COM interop marshals it as a VARIANT. The wrapper passes
		/// it on without checking its type or contents.
		/// </summary>
		public virtual short SendTemplate(string szIPAddress, bool bRAM, object vTemplate)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendTemplate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.SendTemplate(szIPAddress, bRAM, vTemplate);
		}

		public virtual bool DeleteTemplates(string szIPAddress, bool bRAM)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteTemplates", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DeleteTemplates(szIPAddress, bRAM);
		}

		public virtual short VerifyTemplate(string szIPAddress, object vTemplate)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VerifyTemplate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.VerifyTemplate(szIPAddress, vTemplate);
		}

		public virtual short Enroll(string szIPAddress, int nUserID)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Enroll", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.Enroll(szIPAddress, nUserID);
		}

		/// <summary>
		/// The argument is passed by value, so the control cannot replace the caller's reference.
		/// The bool return is the only value this wrapper hands back.
		/// </summary>
		public virtual bool GetNewTemplate(string szIPAddress, object vTemplate)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNewTemplate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.GetNewTemplate(szIPAddress, vTemplate);
		}

		public virtual short GetNumberTemplates(string szIPAddress)
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumberTemplates", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.GetNumberTemplates(szIPAddress);
		}

		/// <summary>
		/// Also reached through the delegate set in the constructor, so the same null guard applies
		/// on that path.
		/// </summary>
		public virtual void AboutBox()
		{	
			if (ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.AboutBox();
		}
		#endregion
		
		/// <summary>
		/// Builds the multicaster with this control and registers it, via ocx, against the
		/// control's _DIOBCtrlEvents interface. Any exception is caught and discarded. If
		/// registration fails, nothing is reported, cookie keeps its previous value and no events
		/// arrive through it.
		/// </summary>
		protected override void CreateSink()
		{
			try 
			{
				eventMulticaster = new AxIOBCtrlEventMulticaster(this);
				cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(IOBCTRLLib._DIOBCtrlEvents));
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Disconnect ends the registration made in CreateSink. If cookie was never set, the call
		/// on the null field throws NullReferenceException, which the catch discards, so detaching
		/// does nothing in that case.
		/// </summary>
		protected override void DetachSink()
		{
			try 
			{
				cookie.Disconnect();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// GetOcx returns the underlying COM object. If that object does not implement _DIOBCtrl,
		/// the cast throws and the catch leaves ocx null, which makes every public method throw
		/// InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try 
			{
				ocx = (IOBCTRLLib._DIOBCtrl)this.GetOcx();
			}
			catch(Exception)
			{
			}
		}

		#region 이벤트 트리거를 구현
		
		/// <summary>
		/// Internal, so only code in this assembly can fire the event. With no subscribers the call
		/// does nothing, and the sender is forwarded as received rather than replaced by this
		/// control.
		/// </summary>
		internal void RaiseOnKeyboard(object sender, _DIOBCtrlEvents_KeyboardEvent e)
		{
			if (Keyboard != null)
			{
				Keyboard(sender, e);
			}			
		}

		internal void RaiseOnReader(object sender, _DIOBCtrlEvents_ReaderEvent e)
		{
			if (Reader != null)
			{
				Reader(sender, e);
			}			
		}

		internal void RaiseOnEdit(object sender, _DIOBCtrlEvents_EditEvent e)
		{
			if (Edit != null)
			{
				Edit(sender, e);
			}			
		}

		internal void RaiseOnComOpen(object sender, System.EventArgs e)
		{
			if (ComOpen != null)
			{
				ComOpen(sender, e);
			}			
		}

		internal void RaiseOnComClosed(object sender, System.EventArgs e)
		{
			if (ComClosed != null)
			{
				ComClosed(sender, e);
			}			
		}

		internal void RaiseOnBoardClosed(object sender, _DIOBCtrlEvents_BoardClosedEvent e)
		{
			if (BoardClosed != null)
			{
				BoardClosed(sender, e);
			}			
		}

		internal void RaiseOnBoardOpen(object sender, _DIOBCtrlEvents_BoardOpenEvent e)
		{
			if (BoardOpen != null)
			{
				BoardOpen(sender, e);
			}			
		}

		internal void RaiseOnBio(object sender, _DIOBCtrlEvents_BioEvent e)
		{
			if (Bio != null)
			{
				Bio(sender, e);
			}			
		}

		internal void RaiseOnBioNew(object sender, _DIOBCtrlEvents_BioNewEvent e)
		{
			if (BioNew != null)
			{
				BioNew(sender, e);
			}			
		}

		internal void RaiseOnBioVerify(object sender, _DIOBCtrlEvents_BioVerifyEvent e)
		{
			if (BioVerify != null)
			{
				BioVerify(sender, e);
			}			
		}
		#endregion
	}

    #region _DIOBCtrlEvents_KeyboardEvent delegate
    
    /// <summary>
    /// A multicast delegate passes one e to each handler in turn. Because the argument class has
    /// public writable fields, a change made by one handler is seen by every later handler.
    /// </summary>
    public delegate void _DIOBCtrlEvents_KeyboardEventHandler(object sender, _DIOBCtrlEvents_KeyboardEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_KeyboardEvent
    ///</summary>
    public class _DIOBCtrlEvents_KeyboardEvent
	{
	public _DIOBCtrlEvents_KeyboardEvent(string szIPAddress, string szKey)
        {
           this.szIPAddress = szIPAddress;
           this.szKey = szKey;
        }
	
	public string szIPAddress;
	public string szKey;
	}
	

    #endregion	// _DIOBCtrlEvents_KeyboardEvent delegate

    #region _DIOBCtrlEvents_ReaderEvent delegate
    
    public delegate void _DIOBCtrlEvents_ReaderEventHandler(object sender, _DIOBCtrlEvents_ReaderEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_ReaderEvent
    ///</summary>
    public class _DIOBCtrlEvents_ReaderEvent
	{
	/// <summary>
	/// nReader is stored exactly as given; no range is enforced here.
	/// </summary>
	public _DIOBCtrlEvents_ReaderEvent(string szIPAddress, string szValue, short nReader)
        {
           this.szIPAddress = szIPAddress;
           this.szValue = szValue;
           this.nReader = nReader;
        }
	
	public string szIPAddress;
	public string szValue;
	public short nReader;
	}
	

    #endregion	// _DIOBCtrlEvents_ReaderEvent delegate

    #region _DIOBCtrlEvents_EditEvent delegate
    
    public delegate void _DIOBCtrlEvents_EditEventHandler(object sender, _DIOBCtrlEvents_EditEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_EditEvent
    ///</summary>
    public class _DIOBCtrlEvents_EditEvent
	{
	public _DIOBCtrlEvents_EditEvent(string szIPAddress, string szValue)
        {
           this.szIPAddress = szIPAddress;
           this.szValue = szValue;
        }
	
	public string szIPAddress;
	public string szValue;
	}
	

    #endregion	// _DIOBCtrlEvents_EditEvent delegate

    #region _DIOBCtrlEvents_BoardClosedEvent delegate
    
    public delegate void _DIOBCtrlEvents_BoardClosedEventHandler(object sender, _DIOBCtrlEvents_BoardClosedEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_BoardClosedEvent
    ///</summary>
    public class _DIOBCtrlEvents_BoardClosedEvent
	{
	/// <summary>
	/// Board closed and board open events carry only the address string.
	/// </summary>
	public _DIOBCtrlEvents_BoardClosedEvent(string szIPAddress)
        {
           this.szIPAddress = szIPAddress;
        }
	
	public string szIPAddress;
	}
	

    #endregion	// _DIOBCtrlEvents_BoardClosedEvent delegate

    #region _DIOBCtrlEvents_BoardOpenEvent delegate
    
    public delegate void _DIOBCtrlEvents_BoardOpenEventHandler(object sender, _DIOBCtrlEvents_BoardOpenEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_BoardOpenEvent
    ///</summary>
    public class _DIOBCtrlEvents_BoardOpenEvent
	{
	public _DIOBCtrlEvents_BoardOpenEvent(string szIPAddress)
        {
           this.szIPAddress = szIPAddress;
        }
	
	public string szIPAddress;
	}
	

    #endregion	// _DIOBCtrlEvents_BoardOpenEvent delegate

    #region _DIOBCtrlEvents_BioEvent delegate
    
    public delegate void _DIOBCtrlEvents_BioEventHandler(object sender, _DIOBCtrlEvents_BioEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_BioEvent
    ///</summary>
    public class _DIOBCtrlEvents_BioEvent
	{
	/// <summary>
	/// nUserID is an int, matching the int taken by Enroll, while the other numeric event fields
	/// are shorts.
	/// </summary>
	public _DIOBCtrlEvents_BioEvent(string szIPAddress, int nUserID)
        {
           this.szIPAddress = szIPAddress;
           this.nUserID = nUserID;
        }
	
	public string szIPAddress;
	public int nUserID;
	}
	

    #endregion	// _DIOBCtrlEvents_BioEvent delegate

    #region _DIOBCtrlEvents_BioNewEvent delegate
    
    public delegate void _DIOBCtrlEvents_BioNewEventHandler(object sender, _DIOBCtrlEvents_BioNewEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_BioNewEvent
    ///</summary>
    public class _DIOBCtrlEvents_BioNewEvent
	{
	/// <summary>
	/// nStep and nQuality are copied as given, and any range they have comes from the control.
	/// </summary>
	public _DIOBCtrlEvents_BioNewEvent(string szIPAddress, short nStep, short nQuality)
        {
           this.szIPAddress = szIPAddress;
           this.nStep = nStep;
           this.nQuality = nQuality;
        }
	
	public string szIPAddress;
	public short nStep;
	public short nQuality;
	}
	

    #endregion	// _DIOBCtrlEvents_BioNewEvent delegate

    #region _DIOBCtrlEvents_BioVerifyEvent delegate
    
    public delegate void _DIOBCtrlEvents_BioVerifyEventHandler(object sender, _DIOBCtrlEvents_BioVerifyEvent e);
    
    /// <summary>
    ///_DIOBCtrlEvents_BioVerifyEvent
    ///</summary>
    public class _DIOBCtrlEvents_BioVerifyEvent
	{
	/// <summary>
	/// bMatch holds the control's result as a bool, and the wrapper never derives or changes it.
	/// </summary>
	public _DIOBCtrlEvents_BioVerifyEvent(string szIPAddress, bool bMatch)
        {
           this.szIPAddress = szIPAddress;
           this.bMatch = bMatch;
        }
	
	public string szIPAddress;
	public bool bMatch;
	}
	

    #endregion	// _DIOBCtrlEvents_BioVerifyEvent delegate
}
#pragma warning restore 1591
