/*
 * Property names match the JSON fields of an OAuth 2.0 token response, so they bind without
 * attributes.
 */
using System;

namespace EntitiesViewModel
{
   public class TokenViewModel
   {
      public String access_token { get; set; }
      public String token_type { get; set; }
      public int expires_in { get; set; }
   }
}
