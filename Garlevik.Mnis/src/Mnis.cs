/*
 * Gives callers a facade over the shared MnisController that catches every exception from
 * connecting, sending or disconnecting and writes a console line instead, so these failures never
 * reach the caller.
 */
using System;
using Garlevik.Mnis.Connection;
using Garlevik.Mnis.Model;
using Garlevik.Mnis.Controller;

namespace Garlevik.Mnis
{
  public class Mnis
  {
    
    public Mnis()
    {
    }


    /*      Connect            */
    public void Connect(string ip, int port)
    {
      try
      {

        // Every Mnis object reaches the same controller instance, so two objects share one
        // connection.
        MnisController.Instance.Connect(ip, port);
      }
      catch(Exception) 
      {
        System.Console.WriteLine("Not Connected");
      }
    }

    /*      Send data            */
    public void SendData(byte[] cmd)
    {
      try
      {
        MnisController.Instance.SendData(cmd);
      }
      catch (Exception)
      {
        System.Console.WriteLine("Fails to send Message!");
      }
    }

    /*      Disconnect            */
    public void Disconnect()
    {
      try
      {
        MnisController.Instance.Disconnect();
      }
      catch (Exception)
      {
        System.Console.WriteLine("Fails to connect!");
      }
    }
  }
}
