/*
 * Represents one content object on a Windows Portable Device and downloads either its default
 * resource or its device thumbnail into a local temp file when first asked. Load and ThumbLoad
 * lock the instance, choose a path with makeTempFile, then copy the device stream to disk through
 * downloadTo. If the thumbnail cannot be fetched, the full download stands in for it, so both
 * paths can name the same file. The delete methods compare the two paths before removing anything.
 * Close, Dispose and the finalizer remove temp files unless TempFileToKeep was called, and
 * TempFileDetach hands the file over to the caller.
 */
using System;
using System.Linq;
using System.Text;

using System.Runtime.InteropServices;
using PortableDeviceApiLib;

using UTF8 = System.Text.UTF8Encoding;
using ComTypes = System.Runtime.InteropServices.ComTypes;

using System.IO;

namespace TelriTia
{
//---------------------------------------------------------------------------
public class WPDcontentFile : IDisposable
{
/// <summary>
/// Bounds for the read buffer: the size GetStream reports is clamped into this range, so a reported
/// 0 becomes 1024.
/// </summary>
const int _BLOCK_SIZE_MIN =    1024;
const int _BLOCK_SIZE_MAX = 16_7772_16;

WPDcontentBase m_ctParent;
string m_id;
string m_name;
string m_parentPath;
System.Guid m_ctType;
IPortableDeviceContent m_ct;
bool m_bLoaded;
bool m_bThumbLoaded;
/// <summary>
/// When set, Close and TempFileDelete leave the downloaded file on disk.
/// </summary>
bool m_bTempFileToKeep;
string m_tempFilePath;
string m_thumbFilePath;
System.DateTime m_dt;

//--constructor/destructor
public WPDcontentFile (WPDcontentBase ctParent,
                        IPortableDeviceContent ct,
                        string id,
                        string name,
                        System.Guid ctType,
                        string parentPath,
                        System.DateTime dt)
{
m_id = id;
m_name = name;
m_ctType = ctType;
m_ct = ct;
m_parentPath = parentPath;
m_dt = dt;
m_ctParent = ctParent;
}

/// <summary>
/// The finalizer also runs Close, so temp files are removed even when Dispose is never called.
/// </summary>
~WPDcontentFile ()
{
Close();
}

//--IDisposable
public void Dispose ()
{
Close();
}

//--close files
public void Close ()
{
m_ctParent = null;
// The thumbnail goes first; ThumbFileDelete skips a file shared with the temp file and leaves it
// to TempFileDelete.
ThumbFileDelete();
if (!m_bTempFileToKeep)  { TempFileDelete();  }
}

//--------------------
//----properties

public string id  { get { return m_id; } }

public string name  { get { return m_name; } }

public Guid ctType  { get { return m_ctType; } }

//----
public void ctReopen ()
{
// ctTransfer calls Transfer on m_ct right after this, so the reopen must leave a new content
// object in m_ct, which ctPropagate can set.
m_ct = null;
m_ctParent.ctReopen();
}

//----
public void ctPropagate (IPortableDeviceContent ct)
{
m_ct = ct;
}

//----
void ctTransfer (out IPortableDeviceResources resources)
{
// The first attempt swallows COM failures and a released wrapper; the retry after reopening lets
// its own exceptions propagate.
try  { m_ct.Transfer(out resources); return; }

  catch  (InvalidComObjectException)  { }
  catch  (COMException)  { }

ctReopen();
m_ct.Transfer(out resources);
}

//----
private void downloadTo (string fname, bool bThumb)
{
IPortableDeviceResources resourcesObject = null;
IStream sourceStreamObject = null;
ComTypes.IStream sourceComStream = null;

try {
// GetStream overwrites this with the device's preferred read size.
uint bufferLength = 0;
unsafe  {
//Obtain the resources for this content object
ctTransfer(out resourcesObject);

//Fetch the stream based on the FileName from the PortableDevice
if (bThumb)
   {
   resourcesObject.GetStream
         (id,
         ref PortableDeviceConstants.PortableDevicePKeys.WPD_RESOURCE_THUMBNAIL,
         0,
         ref bufferLength,
         out sourceStreamObject);
   }
 else
   {
   resourcesObject.GetStream
         (id,
         ref PortableDeviceConstants.PortableDevicePKeys.WPD_RESOURCE_DEFAULT,
         0,
         ref bufferLength,
         out sourceStreamObject);
   }

//Convert the IStream (WPD specific COM type) to the more general sourceComStream (System.Runtime.InteropServices.ComTypes.IStream)
sourceComStream = (ComTypes.IStream) sourceStreamObject;

//Cap the size of the buffer to 16777216 bytes, and assign Min 1024 bytes
if (bufferLength < _BLOCK_SIZE_MIN)  { bufferLength = _BLOCK_SIZE_MIN; }
else  if (bufferLength > _BLOCK_SIZE_MAX)  { bufferLength = _BLOCK_SIZE_MAX; }

// FileMode.Create truncates the empty placeholder that makeTempFile created.
using (FileStream targetFileStream = new FileStream(fname, FileMode.Create, FileAccess.Write))
    {
    byte [] buffer = new byte[bufferLength];

    while(true)  {
        int w = 0;
        try  {
            // The byte count comes back through the pointer to w, which is why this runs in an
            // unsafe block; a read of 0 bytes ends the copy.
            sourceComStream.Read(buffer, (int)bufferLength, new IntPtr(&w));
            if  (w <= 0)  { break; }
        } // try
          catch (COMException)  {
            // Bytes read before a COMException are still written and the loop goes on; the
            // exception is rethrown only when nothing was read.
            if  (w <= 0)  { throw; }
          } // catch
            targetFileStream.Write(buffer, 0, w);
        }
    }
}
} finally {
  if (sourceComStream != null)  { Marshal.FinalReleaseComObject(sourceComStream); }
  if (resourcesObject != null)  { Marshal.FinalReleaseComObject(resourcesObject); }
  if (sourceStreamObject != null)  { Marshal.FinalReleaseComObject(sourceStreamObject); }
}
}

//----
private void makeTempFile (ref string filePath)
{
string extension = this.extension;

// A path with a different extension is deleted, ignoring errors, and replaced; a path with the
// same extension is reused and overwritten.
if (filePath != null)  {
    string extension0 = Path.GetExtension(filePath);
    if  (extension0 != extension)  {
        try  { File.Delete(filePath); }
          catch  { }
        filePath = null;
        }
    }

if  (filePath == null)  {
    string tempDirBase = WPDutils.TempDirPath();
    if (!Directory.Exists(tempDirBase))  { Directory.CreateDirectory(tempDirBase); }
    int j = 0;
    string aPath;
    while (true)  {
        if (j > 1000)
           { throw new Exception("Too many tries to create a temp file");}
        // For id "IMG_1" with extension ".jpg", the tries are IMG_1.jpg, then IMG_1-1.jpg,
        // IMG_1-2.jpg and so on; it throws once j passes 1000.
        aPath = tempDirBase + @"\" + Path.GetFileNameWithoutExtension(m_id);
        if (j <= 0)  { aPath +=extension; }
          else  { aPath = aPath + "-" + j.ToString() + extension; }

        if (!File.Exists(aPath))
           {
           try  {
                // Creating the empty file reserves the name; if creation fails, the name counts as
                // taken and the next suffix is tried.
                using (var aFs = File.Create(aPath))
                    {
                    aFs.Close();
                    }
                }
            catch { j++; continue; }
            break;
           }
        j++;
        }
    filePath = aPath;
    }
}

//------
//----accessors

public bool Loaded  { get { return m_bLoaded; } }
public bool LoadedAndKept  { get { return (m_bLoaded && m_bTempFileToKeep); } }

//----
public bool ThumbLoaded  { get { return m_bThumbLoaded; } }

//----
//--delete temporary file
public void TempFileDelete ()
{
if (m_tempFilePath == null)  { return; }
try {
    // A kept file stays on disk, but the object forgets it and resets the keep flag.
    if (!m_bTempFileToKeep)  { File.Delete(m_tempFilePath); }
    if (m_thumbFilePath == m_tempFilePath)  { m_thumbFilePath = null; }
    m_tempFilePath = null;
    m_bLoaded = false;
    m_bTempFileToKeep = false;
    }
  catch  { }
}

//----
//--delete temporary output file for photo thumbnail
public void ThumbFileDelete ()
{
if (m_thumbFilePath == null)  { return; }
try {
    // A thumbnail that is the full image itself is not deleted here.
    if  (m_thumbFilePath != m_tempFilePath)  { File.Delete(m_thumbFilePath); }
    m_thumbFilePath = null;
    m_bThumbLoaded = false;
    }
  catch  { }
}

//----
public void TempFileToKeep ()
{
m_bTempFileToKeep = true;
}

//----
//--returns file path of the temporary file
public string TempFileDetach ()
{
// From here the caller owns the file; Close no longer deletes it.
string path = m_tempFilePath; if (path == null)  { return null; }
m_tempFilePath = null;
m_bLoaded = false;
m_bTempFileToKeep = false;
if (m_thumbFilePath == path)  { m_thumbFilePath = null; }
return path;
}

//----
//--returns file path of the temporary file with the original photo
public string TempFilePath
{
get {
    Load();
    return m_tempFilePath;
    }
}

//----
//--returns file path of the temporary file with the device thumbnail photo,
//--or with the original image
public string ThumbFilePath
{
get {
    ThumbLoad();
    return m_thumbFilePath;
    }
}

//----
//--make temporary output file and load original photo
public void Load ()
{
lock (this)
      {
      if (m_bLoaded)  { return; }
      makeTempFile(ref m_tempFilePath);
      downloadTo(m_tempFilePath, false); //load image
      m_bLoaded = true;
      // With no device thumbnail yet, the full image serves as the thumbnail.
      if (!m_bThumbLoaded)  { m_thumbFilePath = m_tempFilePath; m_bThumbLoaded = true; }
      }
}

//----
//--make temporary output file and load the device thumbnail photo
public void ThumbLoad ()
{
lock (this)
      {
      if (m_bThumbLoaded)  { return; }
      // If the thumbnail download fails, the partial file is removed and Load fetches the full
      // image, which then becomes the thumbnail.
      makeTempFile(ref m_thumbFilePath);
      try  {
           downloadTo(m_thumbFilePath, true);
           m_bThumbLoaded = true;
           }
         catch  {
           ThumbFileDelete();
           //try again to load orginal image
           Load();
           return;
           }
      }
}

//----
//--date
public DateTime date { get { return m_dt; } }

//----
//--virtual path
public string Vpath  { get { return m_parentPath + "/" + m_id; } }

/// <summary>
/// The object counts as authorized when either its name or its id has an accepted extension.
/// </summary>
public bool IsAuthorizedExtension  { get { return (App.IsAuthorizedExtension(m_name)  ||  App.IsAuthorizedExtension(m_id)); } }

/// <summary>
/// The name's extension wins when it is authorized; otherwise the id's extension is used, even if
/// the id's is not authorized.
/// </summary>
public string extension
     { get { if (App.IsAuthorizedExtension(m_name))  { return Path.GetExtension(m_name); } else { return Path.GetExtension(m_id); } } }

//--------
} //class

//---------------------------------------------------------------------------
} //namespace
