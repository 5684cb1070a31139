namespace Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// Creates data dictionaries from their index files.
    /// </summary>
    public static class DataDictionaryFactory
    {
        /// <summary>
        /// Creates a data dictionary from an index file: lines of name=value, the three ids and then
        /// one line for each attribute, its tag in hexadecimal digits.
        /// </summary>
        /// <param name="directory">The folder of the index file; null reads the assembly's embedded resource.</param>
        /// <param name="indexFile">The index file name, or the resource name.</param>
        /// <param name="assembly">The assembly holding the resource.</param>
        /// <returns>The data dictionary.</returns>
        /// <exception cref="FailException">The resource does not exist.</exception>
        public static IDataDictionary CreateDataDictionary(string directory, string indexFile, Assembly assembly)
        {
            Stream stream = directory == null ? assembly.GetManifestResourceStream(indexFile) : File.OpenRead(Path.Combine(directory, indexFile));
            if (stream == null)
            {
                throw new FailException("Data dictionary index file " + indexFile + " is no resource of " + assembly.GetName().Name);
            }

            DataDictionary dictionary = new DataDictionary();
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int separator = line.IndexOf('=');
                    if (separator < 0)
                    {
                        continue;
                    }

                    string name = line.Substring(0, separator).Trim();
                    string value = line.Substring(separator + 1).Trim();
                    if (name == "DataDictionaryIdIssuer")
                    {
                        dictionary.DataDictionaryIdIssuer = value;
                    }
                    else if (name == "DataDictionaryIdModality")
                    {
                        dictionary.DataDictionaryIdModality = value;
                    }
                    else if (name == "DataDictionaryIdVersion")
                    {
                        dictionary.DataDictionaryIdVersion = value;
                    }
                    else
                    {
                        dictionary.Tags.Add(uint.Parse(name, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    }
                }
            }

            return dictionary;
        }

        /// <summary>
        /// A data dictionary read from an index file.
        /// </summary>
        private class DataDictionary : IDataDictionary
        {
            /// <summary>
            /// The tags of the defined attributes.
            /// </summary>
            public readonly HashSet<uint> Tags = new HashSet<uint>();

            /// <summary>
            /// Gets or sets the data dictionary id issuer.
            /// </summary>
            /// <value>The data dictionary id issuer.</value>
            public string DataDictionaryIdIssuer { get; set; }

            /// <summary>
            /// Gets or sets the data dictionary id modality.
            /// </summary>
            /// <value>The data dictionary id modality.</value>
            public string DataDictionaryIdModality { get; set; }

            /// <summary>
            /// Gets or sets the data dictionary id version.
            /// </summary>
            /// <value>The data dictionary id version.</value>
            public string DataDictionaryIdVersion { get; set; }

            /// <summary>
            /// Tells whether the dictionary defines an attribute tag.
            /// </summary>
            /// <param name="tag">The attribute tag.</param>
            /// <returns>True when the tag is defined.</returns>
            public bool IsDefined(uint tag)
            {
                return this.Tags.Contains(tag);
            }
        }
    }
}
