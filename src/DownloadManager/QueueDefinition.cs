/*
 * Keeps a list of download settings in an XML file. OpenQueue reads an existing file, CreateQueue
 * starts an empty list bound to a path, and Save or SaveAs write the list back. Reading and
 * writing go through ReadFromXml and WriteToXml, which map each Download element to one
 * DownloadProperties via OptionsSerializer. Open, create and save all take one static lock shared
 * by every instance. Their failures are reported through message boxes or a folder dialog rather
 * than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Xml;

using AldaVio.Configuration;
using AldaVio.Configuration.Presentation;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Startup.ExceptionHandling;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager
{
    /// <summary>
    /// Представляет загрузки, для каждой из загрузок устанавливаются персональные настройки
    /// </summary>
    public sealed class QueueDefinition
    {
        /// <summary>
        /// Shared by all instances, so opening, creating and saving of any queue in the process run
        /// one at a time. SaveAs re-enters this lock on the same thread when it retries, which
        /// Monitor allows.
        /// </summary>
        static object syncRoot = new object();

        /// <summary>
        /// Only the factory methods construct instances; Downloads starts empty and is filled by
        /// ReadFromXml or by callers.
        /// </summary>
        private QueueDefinition(string fileName)
        {
            FileName = fileName;
            Downloads = new List<DownloadProperties>();
        }

        /// <summary>
        /// Загружает указанный файл
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <returns></returns>
        public static QueueDefinition OpenQueue(string fileName)
        {
            lock (syncRoot)
            {
                QueueDefinition storage = new QueueDefinition(fileName);
                FileInfo fileInfo = new FileInfo(fileName);

                try
                {
                    // CloseInput makes disposing the reader also close the file stream opened
                    // here; a missing file makes OpenRead throw FileNotFoundException, which the
                    // catch below handles.
                    using (XmlReader reader = XmlReader.Create(fileInfo.OpenRead(), new XmlReaderSettings { CloseInput = true }))
                    {
                        storage.ReadFromXml(reader);
                    }
                }
                catch(Exception ex)
                {
                    // A missing file is logged and shown only when
                    // ApplicationRegistry.IsKeyExists() returns true; every other exception is
                    // always logged and shown. Either way the caller gets null, never a partly
                    // read queue.
                    if(!(ex is FileNotFoundException) || ApplicationRegistry.IsKeyExists())
                    {
                        ExceptionManager.Log(ex);
                        MessageBox.Show(
                            StringTable.GetString("QueueDefinition.UnableOpen", ex.Message),
                            Application.ProductName, 
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    return null;
                }

                return storage;
            }
        }

        /// <summary>
        /// Создает новою очередь на основе указанного файла
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <returns></returns>
        public static QueueDefinition CreateQueue(string fileName)
        {
            lock (syncRoot)
            {
                QueueDefinition storage = new QueueDefinition(fileName);
                new FileInfo(fileName);

                return storage;
            }
        }

        /// <summary>
        /// Сохраняет коллекцию загрузок в указанный файл
        /// </summary>
        public void Save()
        {
            SaveAs(FileName);
        }

        /// <summary>
        /// Сохраняет коллекцию загрузок в указанный файл
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        public void SaveAs(string fileName)
        {
            lock (syncRoot)
            {
                FileInfo fileInfo = new FileInfo(fileName);

                try
                {
                    // FileName and the configured QueueDefinitionPath switch to the new path
                    // before writing, so they keep it even if the write below throws.
                    FileName = fileName;
                    Config.Query<QueueManagerOptions>().QueueDefinitionPath = fileName;

                    // Truncate needs an existing file and empties it, while Create makes a new
                    // one; either way writing starts on a zero-length file, so no bytes of older,
                    // longer content remain.
                    using (FileStream stream = fileInfo.Exists ? fileInfo.Open(FileMode.Truncate) : fileInfo.Create())
                    {
                        using (XmlWriter writer = XmlWriter.Create(stream))
                        {
                            WriteToXml(writer);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // On any failure the user may pick another folder. OK retries recursively with
                    // the fixed name queue_definition.xml in that folder; cancelling leaves the
                    // queue unsaved and raises no exception.
                    FilePathDialog dialog = new FilePathDialog();
                    dialog.DialogTitle = StringTable.GetString("QueueLoad.UnableOpen");
                    dialog.Description = StringTable.GetString("QueueLoad.UnableOpenDescription", fileInfo.Name, ex.Message);
                    dialog.SelectedPath = fileInfo.DirectoryName;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveAs(Path.Combine(dialog.SelectedPath, "queue_definition.xml"));
                    }
                }
            }
        }

        /// <summary>
        /// Читает объект из Xml
        /// </summary>
        /// <param name="reader">Считыватель Xml</param>
        public void ReadFromXml(XmlReader reader)
        {
            OptionsSerializer serializer = new OptionsSerializer();

            // ReadToFollowing finds the next Download element at any depth, so neither the root
            // name nor its Version attribute is checked. Items are appended, so calling this on a
            // filled list keeps the old entries.
            while (reader.ReadToFollowing("Download"))
            {
                DownloadProperties properties = new DownloadProperties();
                serializer.ReadDataOnly(properties, reader);

                Downloads.Add(properties);
            }
        }

        /// <summary>
        /// Записывает объект в Xml
        /// </summary>
        /// <param name="writer">Запись Xml</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("Downloads");
            // The root always carries Version 3; ReadFromXml does not read this attribute.
            writer.WriteAttributeString("Version", "3");

            OptionsSerializer serializer = new OptionsSerializer();

            foreach (DownloadProperties properties in Downloads)
            {
                writer.WriteStartElement("Download");
                serializer.WriteDataOnly(properties, writer, null);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Получает и устанавливает путь к файлу
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Получает и устанавливает загрузки
        /// </summary>
        public List<DownloadProperties> Downloads { get; private set; }
    }
}
