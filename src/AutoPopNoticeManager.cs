/*
 * Holds the latest popup notice sent by the server, as a lazily created singleton. Init registers
 * a network listener. When a GC_POPUP_NOTICE message arrives, its title is stored and its content
 * is unzipped and decoded as UTF-8. IsValidate then stays true until Reset clears all three
 * values.
 */
using System;
using System.Text;
using Message;

public class AutoPopNoticeManager
{
	private static volatile AutoPopNoticeManager _instance;
	private static readonly object Lock = new object();
	
	private bool _validate;

	private string _title;
	private string _body;
	
	private AutoPopNoticeManager()
	{
	}
	
	public static AutoPopNoticeManager Instance
	{
		get
		{
			// Double-checked locking: the volatile field and the second check inside the lock stop
			// concurrent first calls from creating two instances.
			if (_instance == null)
			{
				lock (Lock)
				{
					if (_instance == null)
					{
						_instance = new AutoPopNoticeManager();
					}
				}
			}

			return _instance;
		}
	}

    public bool IsValidate { get { return _validate; } }
    public string Title { get { return _title; } }
    public string Content { get { return _body; } }

    	
	public void Reset()
	{
		_validate = false;
		_title = string.Empty;
		_body = string.Empty;
	}
	
	public void Init()
	{
         MsgCenter.NetworkCenter.AddListener(this.OnResiveNetMsg, MsgInternalDefine.Network);
	}

	private void OnResiveNetMsg(MsgBase msg)
	{
		if (this == null)
		{
			return;
		}
		
		AbstractNetMessage netMessage = msg.msgBody as AbstractNetMessage;
		if (netMessage == null)
		{
			return;
		}
		switch (netMessage.Type)
		{
		case MessageType.GC_POPUP_NOTICE:
			GcPopupNotice gcPopupNotice = netMessage as GcPopupNotice;
			if (gcPopupNotice != null)
			{
				this._validate = true;
				this._title = gcPopupNotice.Title;
				this._body = Encoding.UTF8.GetString(FillZipTool.UnZipBytes(gcPopupNotice.Content, string.Empty));
			}
			break;
		}
	}
	
}
