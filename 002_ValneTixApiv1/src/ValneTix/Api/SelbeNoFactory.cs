/*
 * Checks a base address and builds the v1 service client from it and an API key.
 */
using ValneTix.Api.v1;
using System;

namespace ValneTix.Api
{
    public static class SelbeNoFactory
    {
        public static ISelbeNoV1 GetServiceV1(string baseUri, string apiKey)
        {
            if (string.IsNullOrEmpty(baseUri))
            {
                throw new ArgumentException("Base URI must not be null or empty", "baseUri");
            }

            if (!baseUri.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !baseUri.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Base URI must start with http:// or https://", "baseUri");
            }

            if (!baseUri.EndsWith("/", StringComparison.Ordinal))
            {
                baseUri += "/";
            }

            return new SelbeNoProxy(baseUri, apiKey);
        }
    }
}
