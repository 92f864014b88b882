/*
 * Carries the error text of a failed model transformation.
 */
namespace RenmeNia.ApplicationFramework.Proc {
  using System;

  public class TransformatorException : Exception {
    public TransformatorException(string errMsg) : base(errMsg){
          
    }
  }
}
