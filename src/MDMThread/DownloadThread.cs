namespace AlveRex.MDMThread
{
    using System;
    using System.IO;

    using AlveRex.MDMComposer;
    using AlveRex.MDMParser;
    using AlveRex.MDMForms;
    using AlveRex.LogUtilities;
    using AlveRex.MDMConnection;
    using AlveRex.MDMUtilities;

    /// <summary>
    /// Downloads one file of the server's folder tree into path, a chunk per GetFile request, then
    /// calls the file browser back on its own thread: launchFile when done, ShowErrorMessages on a
    /// failure.
    /// </summary>
    public class DownloadThread
    {
        /// <summary>
        /// Bytes asked for per GetFile request.
        /// </summary>
        public const int CHUNK_SIZE = 10240;

        const int SUCCESS = 1;

        public delegate void CancelDownloadDelegate();

        private FileBrowserForm _form;
        private int _fileID;
        private int _size;
        private string _path;
        private volatile bool _cancelled = false;

        public DownloadThread(FileBrowserForm form, int fileID, int size, string path)
        {
            _form = form;
            _fileID = fileID;
            _size = size;
            _path = path;
        }

        /// <summary>
        /// Runs on the download thread. Each request asks for [start, end), end exclusive. A
        /// cancelled or failed download leaves no partial file.
        /// </summary>
        public void getFile()
        {
            try
            {
                using (FileStream file = new FileStream(_path, FileMode.Create, FileAccess.Write))
                {
                    for (int start = 0; start < _size && !_cancelled; start += CHUNK_SIZE)
                    {
                        int end = Math.Min(start + CHUNK_SIZE, _size);
                        byte[] request = new GetFileComposer().Compose(_fileID.ToString(), start, end);
                        byte[] response = new MDMConnection().sendGetFile(request);
                        GetFileParser parser = new GetFileParser();
                        parser.Parse(response);
                        if (parser._status != SUCCESS)
                        {
                            throw new IOException(MDMLocal.getString("ERROR_DOWNLOAD_FAILED"));
                        }
                        byte[] data = EncodingUtilities.decodeBase64(parser._data);
                        file.Write(data, 0, data.Length);
                    }
                }
                if (_cancelled)
                {
                    deletePartialFile();
                    return;
                }
                _form.Invoke(new FileBrowserForm.LaunchFileDelegate(_form.launchFile), _path);
            }
            catch (Exception e)
            {
                Logging.logException(e, "DownloadThread.getFile()");
                deletePartialFile();
                if (!_cancelled)
                {
                    _form.Invoke(new FileBrowserForm.ShowErrorMessagesDelegate(_form.ShowErrorMessages), e.Message);
                }
            }
        }

        /// <summary>
        /// Stops the download after the chunk in flight, removes the partial file and resets the
        /// cursor. Called on the form's thread.
        /// </summary>
        public void cancelDownload()
        {
            _cancelled = true;
            deletePartialFile();
            _form.Invoke(new FileBrowserForm.SetDefaultCursorDelegate(_form.SetDefaultCursor));
        }

        private void deletePartialFile()
        {
            try
            {
                if (File.Exists(_path))
                {
                    File.Delete(_path);
                }
            }
            catch (Exception e)
            {
                Logging.logException(e, "DownloadThread.deletePartialFile()");
            }
        }
    }
}
