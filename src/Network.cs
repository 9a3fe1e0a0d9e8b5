/*
 * Static network helpers: a UTF-8 MD5 hex digest, plus host and URL rewriting that picks IPv4 or
 * IPv6 from the tag GetIPv6 appends after &&.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Net.Sockets;

public class Network {
    /// <summary>
    /// Returns 32 lowercase hex characters, two per hash byte via the "x2" format.
    /// </summary>
    public static string MD5Hash( string input ) {
        byte[] hash;
        using ( MD5 md5 = MD5.Create() ) {
            hash = md5.ComputeHash( Encoding.UTF8.GetBytes( input ) );
        }
        StringBuilder sb = new StringBuilder();

        for ( int i = 0; i < hash.Length; i++ ) {
            sb.Append( hash[i].ToString( "x2" ) );
        }

        return sb.ToString();
    }

    /// <summary>
    /// Tags the host as ipv4; callers split the result on &amp;&amp; and switch to IPv6 only when
    /// the second part is ipv6.
    /// </summary>
    public static string GetIPv6( string host ) {
        return host + "&&ipv4";
    }

    /// <summary>
    /// Starts from the input host and InterNetwork; any exception is logged and leaves those values
    /// in place.
    /// </summary>
    public static void GetIPType( string server_ip, out string new_server_ip, out AddressFamily ip_type ) {
        ip_type = AddressFamily.InterNetwork;
        new_server_ip = server_ip;
        try {
            string ipv6 = GetIPv6( server_ip );
            if ( !string.IsNullOrEmpty( ipv6 ) ) {
                var datas = Regex.Split( ipv6, "&&" );
                if ( datas != null && datas.Length >= 2 && datas[1] == "ipv6" ) {
                    new_server_ip = datas[0];
                    ip_type = AddressFamily.InterNetworkV6;
                }
            }
        } catch ( Exception e ) {
            Debugger.LogError( "GetIPv6 error:" + e );
        }
    }

    public static string GetIPv6Url( string url ) {
        string port = "";
        string host = "";
        int posHost = url.IndexOf( "://" );
        if ( posHost == -1 ) {
            return "";
        }
        posHost += 3;
        int posPort = url.IndexOf( ":", posHost );
        int posPath;
        if ( posPort != -1 ) {
            posPort++;
            host = url.Substring( posHost, posPort - posHost - 1 );
            posPath = url.IndexOf( "/", posPort );
            if ( posPath == -1 ) {
                posPath = url.Length;
            }
            port = url.Substring( posPort, posPath - posPort );
        } else {
            posPath = url.IndexOf( "/", posHost );
            if ( posPath == -1 ) {
                posPath = url.Length;
            }
            host = url.Substring( posHost, posPath - posHost );
            port = "80";
        }

        string new_host = GetIPv6( host );
        AddressFamily ip_type;
        var datas = Regex.Split( new_host, "&&" );
        if ( datas != null && datas.Length >= 2 ) {
            if ( datas[1] == "ipv6" ) {
                new_host = datas[0];
                ip_type = AddressFamily.InterNetworkV6;
            } else {
                new_host = host;
                ip_type = AddressFamily.InterNetwork;
            }
        } else {
            new_host = host;
            ip_type = AddressFamily.InterNetwork;
        }
        if ( ip_type == AddressFamily.InterNetwork ) {
            return url;
        }
        return "http://[" + new_host + "]:" + port + url.Substring( posPath );
    }
}
