using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// TCP client of the game server. One line a message, fields separated by '|':
/// a request is "cmd|data", a reply "cmd|data|status|message|json" (status 0 success, 1 failure).
/// Replies reach PlayerData.noticeEvent on the main thread. The server is reached at address:port.
/// </summary>
public class SocketConnection
{
	public static string address = "127.0.0.1";
	public static int port = 9527;

	private static SocketConnection _instance;

	private TcpClient client;

	// Requests not yet answered: the host lets real time pass while there are any.
	public int waiting;

	public static SocketConnection instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new SocketConnection();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Connecting and sending run off the main thread; with no server the request is only logged.
	/// </summary>
	public void SendData( int cmd, string data )
	{
		Interlocked.Increment( ref waiting );
		Thread thread = new Thread( () => Send( cmd + "|" + data ) );
		thread.IsBackground = true;
		thread.Start();
	}

	private void Send( string line )
	{
		lock( this )
		{
			try
			{
				if( client == null || !client.Connected )
				{
					client = new TcpClient( address, port );
					Thread reader = new Thread( Receive );
					reader.IsBackground = true;
					reader.Start( client );
				}
				byte[] bytes = Encoding.UTF8.GetBytes( line + "\n" );
				client.GetStream().Write( bytes, 0, bytes.Length );
			}
			catch( Exception e )
			{
				client = null;
				Loom.QueueOnMainThread( () => Debug.Log( "SocketConnection: " + address + ":" + port + " " + e.Message ) );
				Interlocked.Decrement( ref waiting );
			}
		}
	}

	private void Receive( object state )
	{
		StreamReader reader = new StreamReader( ( (TcpClient)state ).GetStream(), Encoding.UTF8 );
		try
		{
			string line;
			while( ( line = reader.ReadLine() ) != null )
			{
				// The JSON is the last field, so it may hold the separator itself.
				string[] fields = line.Split( new char[] { '|' }, 5 );
				Loom.QueueOnMainThread( () =>
				{
					if( PlayerData.instance.noticeEvent != null )
					{
						PlayerData.instance.noticeEvent( fields );
					}
				} );
				Interlocked.Decrement( ref waiting );
			}
		}
		catch( IOException )
		{
		}
		// A closed connection is opened again by the next request.
		lock( this )
		{
			if( client == state )
			{
				client = null;
			}
		}
	}
}
