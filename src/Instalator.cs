/*
 * Runs a SQL script against a connection the caller has already opened and still owns, one batch
 * at a time. InstallScript reads a file line by line, passes each line through Pomocne.Deszyfrujv2
 * and joins the results with line breaks. InstallSQLScript takes a script string that is ready to
 * run. Both split the script on the literal marker "GO--" and run each piece as its own command. A
 * failing piece makes the result false, but the remaining pieces still run.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SolveBex;
using System.IO;
using System.Data.SqlClient;


namespace SolveBex
{
  public class Instalator
  {
    public bool InstallScript(string plikSkryptu, SqlConnection myConn)
    {
      bool bRet = true;

      StringBuilder sbScript = new StringBuilder();
      SqlCommand myCommand;
      // Split is exact and case-sensitive, so a plain "GO" line stays inside its batch, and text
      // around a marker joins the neighbouring batch.
      string[] goSeparator = new string[] { "GO--" };
      string sLine = "";

      using (StreamReader readText = new StreamReader(plikSkryptu))
      {
        while ((sLine = readText.ReadLine()) != null)
        {
          sbScript.AppendLine(Pomocne.Deszyfrujv2(sLine));
        }
      }

      foreach (string statement in sbScript.ToString().Split(goSeparator, StringSplitOptions.None))
      {
        myCommand = new SqlCommand(statement, myConn);
        try
        {
          myCommand.ExecuteNonQuery();
        }
        catch 
        {
          bRet = false;
        }
        myCommand.Dispose();
      }
      return bRet;
    }

    public bool InstallSQLScript(string skrypt, SqlConnection myConn)
    {
      bool bRet = true;
      SqlCommand myCommand;
      string[] goSeparator = new string[] { "GO--" };
      foreach (string statement in skrypt.Split(goSeparator, StringSplitOptions.None))
      {
        myCommand = new SqlCommand(statement, myConn);
        try
        {
          myCommand.ExecuteNonQuery();
        }
        catch
        {
          bRet = false;
        }
        myCommand.Dispose();
      }
      return bRet;
    }
  }
}
