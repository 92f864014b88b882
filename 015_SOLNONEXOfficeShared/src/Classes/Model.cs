/*
 * Describes a model by name, type and repository, with equality based on those three values, so
 * two separately built instances holding the same values compare equal and hash alike.
 */
using SOLNONEX.Office.Shared.Interfaces;
using System;
using SOLNONEX.Office.Shared.Enums;

namespace SOLNONEX.Office.Shared.Classes
{
    [Serializable]
    public class Model : IModel
    {
        /// <summary>
        /// Label built from name and repository, e.g. name "Sales" with repository "Main" gives
        /// "Sales (Main)".
        /// </summary>
        public string ComboName { get {  return Name + " (" + Repository + ")"; } }
        private string _name;
        private Enums.ModelType _modelType;
        private string _repository;

        public string Repository { get { return _repository; } set { _repository = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public Enums.ModelType ModelType { get { return _modelType;} set { _modelType = value; } }

        public Model(string name, Enums.ModelType type, string repository)
        {
            Name = name;
            ModelType = type;
            Repository = repository;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Model))
                return false;

            if (Object.ReferenceEquals(obj, this))
                return true;

            Model other = (Model)obj;
            if (other.Name.Equals(Name) && other.ModelType == ModelType && other.Repository.Equals(Repository))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal models get equal hashes;
            // because the strings are joined, different splits such as "ab"+"c" and "a"+"bc" can
            // share a hash, and Equals still tells them apart.
            return (Repository + Name + ModelType.ToString()).GetHashCode();
        }
    }
}
