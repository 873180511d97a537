/*
 * Holds a project's stored settings (name, description, approval flag, update choice and three
 * thumbnail sizes) as properties whose DataName attributes tie them to columns of the ProjectInfo
 * table. An object is built either from a DataRow, filled by reflection over the attributed
 * properties, or from explicit values. Each thumbnail is kept twice: a Base64 string that maps to
 * a column, and a Bitmap that decodes the string on first read and caches it, or encodes a new
 * image into the string on write.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Aura2.SettingsDB.Helpers;

namespace Aura2.SettingsDB.Settings.ProjectSettings
{
    [TableName("ProjectInfo")]
    public class ProjectInfo : BaseSettings
    {
        private Bitmap thumbnailBitmap56;
        private Bitmap thumbnailBitmap80;
        private Bitmap thumbnailBitmap256;

        [DataName("ProjectName")]
        public string ProjectName { get; private set; }

        [DataName("Thumbnail56")]
        public string Thumbnail56 { get; private set; }
        /// <summary>
        /// The first read with a non-null string decodes it into the cache, and later reads return
        /// the cached bitmap; the 80 and 256 properties follow the same pattern.
        /// </summary>
        public Bitmap ThumbnailBitmap56
        {
            get
            {
                if (Thumbnail56 != null && thumbnailBitmap56 == null)
                    thumbnailBitmap56 ??= Thumbnail56.Base64ToImage();
                return thumbnailBitmap56;
            }
            set
            {
                thumbnailBitmap56 = value;
                // Assigning null empties the cache but keeps the Base64 string, so the next read
                // decodes the old image again.
                if (thumbnailBitmap56 != null)
                    Thumbnail56 = thumbnailBitmap56.ImageToBase64();
            }
        }

        [DataName("Thumbnail80")]
        public string Thumbnail80 { get; private set; }
        public Bitmap ThumbnailBitmap80
        {
            get
            {
                if (Thumbnail80 != null && thumbnailBitmap80 == null)
                    thumbnailBitmap80 ??= Thumbnail80.Base64ToImage();
                return thumbnailBitmap80;
            }
            set
            {
                thumbnailBitmap80 = value;
                if (thumbnailBitmap80 != null)
                    Thumbnail80 = thumbnailBitmap80.ImageToBase64();
            }
        }

        [DataName("Thumbnail256")]
        public string Thumbnail256 { get; private set; }
        public Bitmap ThumbnailBitmap256
        {
            get
            {
                if (Thumbnail256 != null && thumbnailBitmap256 == null)
                    thumbnailBitmap256 ??= Thumbnail256.Base64ToImage();
                return thumbnailBitmap256;
            }
            set
            {
                thumbnailBitmap256 = value;
                if (thumbnailBitmap256 != null)
                    Thumbnail256 = thumbnailBitmap256.ImageToBase64();
            }
        }

        [DataName("Description")]
        public string Description { get; private set; }

        [DataName("IsBelmetoApproved")]
        public bool IsBelmetoApproved { get; private set; }

        [DataName("UpdateSettingFromNewAP")]
        public RepeatQuestion UpdateSettingFromNewAP { get; private set; }

        /// <summary>
        /// The only public way to change UpdateSettingFromNewAP after construction, since its
        /// setter is private.
        /// </summary>
        public void SetUpdateSettingFromNewAP(RepeatQuestion repeatQuestion) => UpdateSettingFromNewAP = repeatQuestion;

        public ProjectInfo(DataRow row)
        {
            // Only public properties carrying DataName take part, so the Bitmap wrappers and their
            // fields are never filled from the row; thumbnails arrive as Base64 strings and are
            // decoded on first read.
            List<PropertyInfo> allProperties = this.GetType().GetProperties().Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();
            foreach (PropertyInfo prop in allProperties)
            {
                string name = (prop.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute)?.Name;
                // A missing or DBNull column falls back to the type's default: the zero value for
                // value types, so IsBelmetoApproved becomes false, and null for strings.
                object defaultValue = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;
                object value = row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? row[name] : defaultValue;
                // SetValue reaches private setters here; a column of a different type than the
                // property throws at this point.
                prop.SetValue(this, value);
            }
        }

        public ProjectInfo(Guid Guid, Bitmap thumbnail56, Bitmap thumbnail80, Bitmap thumbnail256, string projectName, string description, RepeatQuestion updateSettingFromNewAP)
        {
            this.Guid = Guid;
            ProjectName = projectName;
            Description = description;
            UpdateSettingFromNewAP = updateSettingFromNewAP;
            // Thumbnails go through the Bitmap setters so the Base64 string properties are filled
            // too; a null bitmap leaves its string null.
            ThumbnailBitmap80 = thumbnail80;
            ThumbnailBitmap56 = thumbnail56;
            ThumbnailBitmap256 = thumbnail256;
        }
    }
}
