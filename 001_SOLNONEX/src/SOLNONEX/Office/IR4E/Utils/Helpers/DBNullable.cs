namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    using System;

    /// <summary>
    /// Converts between database values and nullable or plain objects: DBNull maps to null in one
    /// direction and null maps to DBNull in the other.
    /// </summary>
    public static class DBNullable
    {
        
        /// <summary>
        /// Get a nullable value from a DBnull or an object of same generic type
        /// </summary>
        /// <typeparam name="T">A value type (int,float,double,char etc), any primitive type or any struct</typeparam>
        /// <param name="obj">Any object containing a nullable value</param>
        /// <returns>The value of the object, or null</returns>
        public static Nullable<T> GetNullableValue<T>(object obj) where T: struct
        {
            if (obj is System.DBNull)
                return new Nullable<T>();

            // Only an exact boxed T is unwrapped. Other types, such as an int asked for as long,
            // give null instead of being converted.
            if (obj is T)
                return new Nullable<T>((T)obj);

            return new Nullable<T>();
        }

        /// <summary>
        /// Get the object itself, or DBNull when it is null
        /// </summary>
        /// <param name="obj">Any object</param>
        /// <returns>The object or DBNull.Value</returns>
        public static object GetObjectValue(object obj)
        {
            // DBNull.Value stands in for null so the value can be passed where a database value is
            // expected.
            if (obj == null)
                return System.DBNull.Value;

            return obj;
        }

    }
}
