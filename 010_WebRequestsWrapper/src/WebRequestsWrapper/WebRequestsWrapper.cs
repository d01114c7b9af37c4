/*
 * Declares the capability enum that Module1 maps by name onto WebRequests capabilities, plus an
 * empty nested exception type.
 */
using System;
using System.Windows.Forms;
using System.Net.Security;
using ManagedUtils;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace WebRequestsWrapper
{
  public enum ServerCapabilities 
  {
    GetPoints,
    MakeNewPoints,
    AddTrackablePoints,
    QueryTrackablePoints,
    FetchRandomPoints,
    GetParams,
    GetFunction,
    GetPixel,
    SetPixel
  }

  public class CustomExceptions
  {
    /// <summary>
    /// Carries no message or data of its own and is separate from
    /// System.OperationCanceledException.
    /// </summary>
    public class OperationCanceledException : System.Exception
    {
    }
  }
}
